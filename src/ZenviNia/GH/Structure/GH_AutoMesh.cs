/*
 * Carries the AutoMesh settings nested in SAPFrame between components as FrameAutoMesh; casting
 * and display come from GH_GG_Goo, and Duplicate rewraps the current Value.
 */
using Grasshopper.Kernel.Types;

namespace ZenviNia.GH.Structure
{
    public class GH_AutoMesh : GH_GG_Goo<ZenviNia.Structure.SAP.SAPFrame.AutoMesh>
    {
        public GH_AutoMesh() { }
        public GH_AutoMesh(ZenviNia.Structure.SAP.SAPFrame.AutoMesh a) : base(a) { }
        public override IGH_Goo Duplicate() { return new GH_AutoMesh(Value); }
        public override string TypeName { get { return "FrameAutoMesh"; } }
        public override string TypeDescription { get { return "Frame Automatic Mesh"; } }
    }
}
