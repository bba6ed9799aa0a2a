/*
 * Wraps a Struct2DProp, an area (2D) property, as Grasshopper goo typed AreaProp; Duplicate passes
 * the current Value to the one-argument constructor.
 */
using Grasshopper.Kernel.Types;

namespace ZenviNia.GH.Structure
{
    public class GH_Struct2dProp : GH_GG_Goo<ZenviNia.Structure.Props.Struct2DProp>
    {
        public GH_Struct2dProp() { }
        public GH_Struct2dProp(ZenviNia.Structure.Props.Struct2DProp a) : base(a) { }
        public override IGH_Goo Duplicate() { return new GH_Struct2dProp(Value); }
        public override string TypeName { get { return "AreaProp"; } }
        public override string TypeDescription { get { return "Area (2D) Property"; } }
    }
}
