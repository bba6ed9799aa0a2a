/*
 * Carries SAPFrameEndLengthOffsets, the length offsets at frame ends, between components under the
 * name FrameEndOffsets; casting and display come from GH_GG_Goo, and Duplicate rewraps the current
 * Value.
 */
using Grasshopper.Kernel.Types;

namespace ZenviNia.GH.Structure
{
    public class GH_FrameEndLengthOffsets : GH_GG_Goo<ZenviNia.Structure.SAP.SAPFrameEndLengthOffsets>
    {
        public GH_FrameEndLengthOffsets() { }
        public GH_FrameEndLengthOffsets(ZenviNia.Structure.SAP.SAPFrameEndLengthOffsets a) : base(a) { }
        public override IGH_Goo Duplicate() { return new GH_FrameEndLengthOffsets(Value); }
        public override string TypeName { get { return "FrameEndOffsets"; } }
        public override string TypeDescription { get { return "Frame End Length Offsets"; } }
    }
}
