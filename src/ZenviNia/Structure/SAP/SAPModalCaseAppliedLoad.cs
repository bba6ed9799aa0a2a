namespace ZenviNia.Structure.SAP
{
    /// <summary>
    /// A load a modal case starts its vectors from: an acceleration in a direction, a load pattern
    /// (by name) or the links; with the Ritz cycle limit, the Eigen static correction flag and the
    /// target dynamic participation ratio (percent).
    /// </summary>
    public class SAPModalCaseAppliedLoad
    {
        internal SAPResponseAnalysisAppliedLoad.SAPAPPLIEDLOADTYPE mLoadType;
        internal SAPResponseAnalysisAppliedLoad.DIRECTION mDirection;
        internal string mLoadPattern;
        internal int mMaximumCycles;
        internal bool mStaticCorrection;
        internal double mDynamicParRatio;

        public SAPModalCaseAppliedLoad(SAPResponseAnalysisAppliedLoad.SAPAPPLIEDLOADTYPE type, SAPResponseAnalysisAppliedLoad.DIRECTION dir, string pattern, int maxCycles, bool staticCorrection, double dynamicParRatio)
        {
            mLoadType = type;
            mDirection = dir;
            mLoadPattern = pattern;
            mMaximumCycles = maxCycles;
            mStaticCorrection = staticCorrection;
            mDynamicParRatio = dynamicParRatio;
        }
    }
}
