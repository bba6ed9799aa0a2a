using Grasshopper.Kernel.Types;

namespace ZenviNia.GH.Structure
{
    public class GH_StructProfileShape : GH_GG_Goo<ZenviNia.Structure.Props.StructBaseProperties>
    {
        public GH_StructProfileShape() { }
        public GH_StructProfileShape(ZenviNia.Structure.Props.StructBaseProperties a) : base(a) { }
        public override IGH_Goo Duplicate() { return new GH_StructProfileShape(Value); }
        public override string TypeName { get { return "ProfileShape"; } }
        public override string TypeDescription { get { return "Section Profile Shape"; } }
        /// <summary>
        /// The profile a goo holds or casts to; null when it is none (e.g. a catalogue name).
        /// </summary>
        internal static ZenviNia.Structure.Props.StructBaseProperties convert(IGH_Goo goo)
        {
            ZenviNia.Structure.Props.StructBaseProperties p;
            return goo != null && goo.CastTo(out p) ? p : null;
        }
    }
}
