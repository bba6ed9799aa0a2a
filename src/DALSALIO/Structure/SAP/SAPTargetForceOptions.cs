/*
 * Holds the target-force iteration settings of a nonlinear static case and writes them to the
 * named case in one call. The parameterless constructor keeps tolerance 0.01, 10 iterations,
 * factor 1.0 and no-stop off.
 */
namespace ZenviNia.Structure.SAP
{
    using System.Runtime.CompilerServices;

    public class SAPTargetForceOptions
    {
        internal bool mNoStop;
        internal int mMaxIter = 10;
        internal double mTolConvF = 0.01;
        internal double mAccelFact = 1.0;

        public SAPTargetForceOptions()
        {
        }

        /// <summary>
        /// Arguments follow the order used by SetTargetForceParameters.
        /// </summary>
        public SAPTargetForceOptions(double tolConvF, int maxIter, double accelFact, bool noStop)
        {
            this.mTolConvF = tolConvF;
            this.mMaxIter = maxIter;
            this.mAccelFact = accelFact;
            this.mNoStop = noStop;
        }

        internal bool updateCOM(ETABSv1.cSapModel model, string lcName)
        {
            model.LoadCases.StaticNonlinear.SetTargetForceParameters(lcName, this.mTolConvF, this.mMaxIter, this.mAccelFact, this.mNoStop);
            return true;
        }
    }
}
