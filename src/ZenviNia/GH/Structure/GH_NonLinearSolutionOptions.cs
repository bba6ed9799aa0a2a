/*
 * Wraps SAPNonLinearSolutionOptions, the nonlinear solution control settings, as Grasshopper goo
 * named NonLinearSolutionOptions.
 */
using Grasshopper.Kernel.Types;

namespace ZenviNia.GH.Structure
{
    public class GH_NonLinearSolutionOptions : GH_GG_Goo<ZenviNia.Structure.SAP.SAPNonLinearSolutionOptions>
    {
        public GH_NonLinearSolutionOptions() { }
        public GH_NonLinearSolutionOptions(ZenviNia.Structure.SAP.SAPNonLinearSolutionOptions a) : base(a) { }
        /// <summary>
        /// Duplicate goes through the one-argument constructor, so the copy holds whatever Value
        /// this wrapper holds now.
        /// </summary>
        public override IGH_Goo Duplicate() { return new GH_NonLinearSolutionOptions(Value); }
        public override string TypeName { get { return "NonLinearSolutionOptions"; } }
        public override string TypeDescription { get { return "Nonlinear Solution Control"; } }
    }
}
