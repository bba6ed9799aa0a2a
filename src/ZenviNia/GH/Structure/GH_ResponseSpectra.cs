/*
 * Wraps a ResponseSpectra function so components can pass response spectrum functions as goo typed
 * ResponseSpectrum.
 */
using Grasshopper.Kernel.Types;

namespace ZenviNia.GH.Structure
{
    public class GH_ResponseSpectra : GH_GG_Goo<ZenviNia.Structure.StructLoads.ResponseSpectra>
    {
        public GH_ResponseSpectra() { }
        public GH_ResponseSpectra(ZenviNia.Structure.StructLoads.ResponseSpectra a) : base(a) { }
        /// <summary>
        /// The copy is another GH_ResponseSpectra built around the current Value.
        /// </summary>
        public override IGH_Goo Duplicate() { return new GH_ResponseSpectra(Value); }
        public override string TypeName { get { return "ResponseSpectrum"; } }
        public override string TypeDescription { get { return "Response Spectrum Function"; } }
    }
}
