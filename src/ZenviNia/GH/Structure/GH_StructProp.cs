/*
 * Wraps a StructProp structural property as goo typed Property; Duplicate builds a new
 * GH_StructProp from the current Value.
 */
using Grasshopper.Kernel.Types;

namespace ZenviNia.GH.Structure
{
    public class GH_StructProp : GH_GG_Goo<ZenviNia.Structure.Props.StructProp>
    {
        public GH_StructProp() { }
        public GH_StructProp(ZenviNia.Structure.Props.StructProp a) : base(a) { }
        public override IGH_Goo Duplicate() { return new GH_StructProp(Value); }
        public override string TypeName { get { return "Property"; } }
        public override string TypeDescription { get { return "Structural Property"; } }
    }
}
