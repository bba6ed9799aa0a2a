/*
 * Bundles the step, iteration and tolerance limits used to solve a nonlinear static case, and
 * writes them all to a named case in one call.
 */
namespace ZenviNia.Structure.SAP
{
    using System.Runtime.CompilerServices;

    public class SAPNonLinearSolutionOptions
    {
        /// <summary>
        /// The parameterless constructor keeps these defaults: 200 total steps, 50 failed substeps,
        /// tolerance 0.0001 on convergence and 0.01 on events, with event stepping on.
        /// </summary>
        internal int mMaxTotalSteps = 200;
        internal int mMaxFailedSubSteps = 50;
        internal int mMaxIterCS = 10;
        internal int mMaxIterNR = 40;
        internal int mMaxLineSearchPerlter = 20;
        internal double mTolConvD = 0.0001;
        internal double mTolEventD = 0.01;
        internal double mTolLineSearch = 0.1;
        internal double mLineSearchStepFact = 1.618;
        internal bool mUseEventStepping = true;

        public SAPNonLinearSolutionOptions()
        {
        }

        /// <summary>
        /// Parameters come in the same order as the arguments of SetSolControlParameters, so each
        /// one fills the matching slot.
        /// </summary>
        public SAPNonLinearSolutionOptions(int maxTotalSteps, int maxFailedSubSteps, int maxIterCS, int maxIterNR, double tolConvD, bool useEventStepping, double tolEventD, int maxLineSearchPerlter, double tolLineSearch, double lineSearchStepFact)
        {
            this.mMaxTotalSteps = maxTotalSteps;
            this.mMaxFailedSubSteps = maxFailedSubSteps;
            this.mMaxIterCS = maxIterCS;
            this.mMaxIterNR = maxIterNR;
            this.mTolConvD = tolConvD;
            this.mUseEventStepping = useEventStepping;
            this.mTolEventD = tolEventD;
            this.mMaxLineSearchPerlter = maxLineSearchPerlter;
            this.mTolLineSearch = tolLineSearch;
            this.mLineSearchStepFact = lineSearchStepFact;
        }

        internal bool updateCOM(ETABSv1.cSapModel model, string lcName)
        {
            // The case named lcName must already exist; SAPLoadCaseNonLinear.updateCOM calls this
            // after SetCase.
            model.LoadCases.StaticNonlinear.SetSolControlParameters(lcName, this.mMaxTotalSteps, this.mMaxFailedSubSteps, this.mMaxIterCS, this.mMaxIterNR, this.mTolConvD, this.mUseEventStepping, this.mTolEventD, this.mMaxLineSearchPerlter, this.mTolLineSearch, this.mLineSearchStepFact);
            return true;
        }
    }
}
