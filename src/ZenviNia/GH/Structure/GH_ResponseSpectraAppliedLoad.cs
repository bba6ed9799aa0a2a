/*
 * Grasshopper goo for a SAPResponseSpectrumAppliedLoad, the load applied in a response spectrum
 * case, exchanged under the type name SpectrumAppliedLoad.
 */
using Grasshopper.Kernel.Types;

namespace ZenviNia.GH.Structure
{
    public class GH_ResponseSpectraAppliedLoad : GH_GG_Goo<ZenviNia.Structure.SAP.SAPResponseSpectrumAppliedLoad>
    {
        public GH_ResponseSpectraAppliedLoad() { }
        public GH_ResponseSpectraAppliedLoad(ZenviNia.Structure.SAP.SAPResponseSpectrumAppliedLoad a) : base(a) { }
        /// <summary>
        /// Duplicate relies on the one-argument constructor to store Value in the new wrapper.
        /// </summary>
        public override IGH_Goo Duplicate() { return new GH_ResponseSpectraAppliedLoad(Value); }
        public override string TypeName { get { return "SpectrumAppliedLoad"; } }
        public override string TypeDescription { get { return "Response Spectrum Applied Load"; } }
    }
}
