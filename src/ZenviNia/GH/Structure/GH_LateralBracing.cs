/*
 * Carries SAPFrameLateralBracing, the lateral bracing of frames, between components as
 * LateralBracing; GH_GG_Goo supplies casting and display, and Duplicate rewraps the current Value
 * in a new goo.
 */
using Grasshopper.Kernel.Types;

namespace ZenviNia.GH.Structure
{
    public class GH_LateralBracing : GH_GG_Goo<ZenviNia.Structure.SAP.SAPFrameLateralBracing>
    {
        public GH_LateralBracing() { }
        public GH_LateralBracing(ZenviNia.Structure.SAP.SAPFrameLateralBracing a) : base(a) { }
        public override IGH_Goo Duplicate() { return new GH_LateralBracing(Value); }
        public override string TypeName { get { return "LateralBracing"; } }
        public override string TypeDescription { get { return "Frame Lateral Bracing"; } }
    }
}
