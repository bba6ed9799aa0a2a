/*
 * Carries StructNodeAttributes between components as NodeAtts; casting and display come from
 * GH_GG_Goo.
 */
using Grasshopper.Kernel.Types;

namespace ZenviNia.GH.Structure
{
    public class GH_NodeAtts : GH_GG_Goo<ZenviNia.Structure.StructNodeAttributes>
    {
        /// <summary>
        /// The parameterless constructor hands a new StructNodeAttributes to the base rather than
        /// leaving the value unset.
        /// </summary>
        public GH_NodeAtts() : base(new ZenviNia.Structure.StructNodeAttributes()) { }
        public GH_NodeAtts(ZenviNia.Structure.StructNodeAttributes a) : base(a) { }
        public override IGH_Goo Duplicate() { return new GH_NodeAtts(Value); }
        public override string TypeName { get { return "NodeAtts"; } }
        public override string TypeDescription { get { return "Node Attributes"; } }
    }
}
