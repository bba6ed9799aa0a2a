/*
 * Carries a StructGridPlane, presented as a reference plane under the type name ReferencePlane;
 * Duplicate hands the current Value to a new wrapper.
 */
using Grasshopper.Kernel.Types;

namespace ZenviNia.GH.Structure
{
    public class GH_StructGridPlane : GH_GG_Goo<ZenviNia.Structure.StructGridPlane>
    {
        public GH_StructGridPlane() { }
        public GH_StructGridPlane(ZenviNia.Structure.StructGridPlane a) : base(a) { }
        public override IGH_Goo Duplicate() { return new GH_StructGridPlane(Value); }
        public override string TypeName { get { return "ReferencePlane"; } }
        public override string TypeDescription { get { return "Reference Plane"; } }
    }
}
