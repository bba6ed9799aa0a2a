/*
 * Carries a SAPHingeAssign, a frame hinge assignment, between components under the name
 * HingeAssign; casting and display come from GH_GG_Goo, and Duplicate rewraps the current Value.
 */
using Grasshopper.Kernel.Types;

namespace ZenviNia.GH.Structure
{
    public class GH_HingeAssign : GH_GG_Goo<ZenviNia.Structure.SAP.SAPHingeAssign>
    {
        public GH_HingeAssign() { }
        public GH_HingeAssign(ZenviNia.Structure.SAP.SAPHingeAssign a) : base(a) { }
        public override IGH_Goo Duplicate() { return new GH_HingeAssign(Value); }
        public override string TypeName { get { return "HingeAssign"; } }
        public override string TypeDescription { get { return "Frame Hinge Assignment"; } }
    }
}
