/*
 * Carries StationsFrame, the output stations of frames, between components as FrameStations;
 * GH_GG_Goo supplies casting and display, and Duplicate rewraps the current Value.
 */
using Grasshopper.Kernel.Types;

namespace ZenviNia.GH.Structure
{
    public class GH_FrameStations : GH_GG_Goo<ZenviNia.Structure.SAP.StationsFrame>
    {
        public GH_FrameStations() { }
        public GH_FrameStations(ZenviNia.Structure.SAP.StationsFrame a) : base(a) { }
        public override IGH_Goo Duplicate() { return new GH_FrameStations(Value); }
        public override string TypeName { get { return "FrameStations"; } }
        public override string TypeDescription { get { return "Frame Output Stations"; } }
    }
}
