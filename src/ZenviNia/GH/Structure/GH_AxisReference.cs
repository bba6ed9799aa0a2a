/*
 * Carries an AxisReference of the load types between components; if AxisReference is an
 * enumeration, GH_GG_Goo also casts it from a number or a case-insensitive name.
 */
using Grasshopper.Kernel.Types;

namespace ZenviNia.GH.Structure
{
    public class GH_AxisReference : GH_GG_Goo<ZenviNia.Structure.StructLoads.AxisReference>
    {
        public GH_AxisReference() { }
        public GH_AxisReference(ZenviNia.Structure.StructLoads.AxisReference a) : base(a) { }
        public override IGH_Goo Duplicate() { return new GH_AxisReference(Value); }
        public override string TypeName { get { return "AxisReference"; } }
        public override string TypeDescription { get { return "Load Axis Reference"; } }
    }
}
