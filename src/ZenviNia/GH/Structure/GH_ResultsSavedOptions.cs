/*
 * Holds SAPResultsSavedOptions, the nonlinear results saved options, as Grasshopper goo named
 * ResultsSavedOptions.
 */
using Grasshopper.Kernel.Types;

namespace ZenviNia.GH.Structure
{
    public class GH_ResultsSavedOptions : GH_GG_Goo<ZenviNia.Structure.SAP.SAPResultsSavedOptions>
    {
        public GH_ResultsSavedOptions() { }
        public GH_ResultsSavedOptions(ZenviNia.Structure.SAP.SAPResultsSavedOptions a) : base(a) { }
        /// <summary>
        /// Copies go through the one-argument constructor with the current Value.
        /// </summary>
        public override IGH_Goo Duplicate() { return new GH_ResultsSavedOptions(Value); }
        public override string TypeName { get { return "ResultsSavedOptions"; } }
        public override string TypeDescription { get { return "Nonlinear Results Saved Options"; } }
    }
}
