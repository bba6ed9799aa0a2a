/*
 * Wraps SAPResponseSpectrumModalCombOptions, the modal combination options of a response spectrum,
 * as goo named SpectrumOptions.
 */
using Grasshopper.Kernel.Types;

namespace ZenviNia.GH.Structure
{
    public class GH_ResponseSpectrumOptions : GH_GG_Goo<ZenviNia.Structure.SAP.SAPResponseSpectrumModalCombOptions>
    {
        public GH_ResponseSpectrumOptions() { }
        public GH_ResponseSpectrumOptions(ZenviNia.Structure.SAP.SAPResponseSpectrumModalCombOptions a) : base(a) { }
        /// <summary>
        /// Duplicate passes the held Value to the one-argument constructor, giving a new goo around
        /// it.
        /// </summary>
        public override IGH_Goo Duplicate() { return new GH_ResponseSpectrumOptions(Value); }
        public override string TypeName { get { return "SpectrumOptions"; } }
        public override string TypeDescription { get { return "Response Spectrum Modal Combination Options"; } }
    }
}
