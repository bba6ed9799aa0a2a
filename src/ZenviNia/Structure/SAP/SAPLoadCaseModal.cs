using System.Collections.Generic;

namespace ZenviNia.Structure.SAP
{
    /// <summary>
    /// What the modal cases share: the mode count range, the case whose stiffness is used (null for
    /// the unstressed structure) and the loads applied. They are written through database tables.
    /// </summary>
    public abstract class SAPLoadCaseModal : SAPLoadCase
    {
        internal int mMaxModes = 12, mMinModes = 1;
        internal SAPLoadCase mStiffnessCase;
        internal List<SAPModalCaseAppliedLoad> mAppliedLoads = new List<SAPModalCaseAppliedLoad>();

        protected SAPLoadCaseModal() { }
        protected SAPLoadCaseModal(string name) : base(name) { }

        protected SAPLoadCaseModal(string name, int maxModes, int minModes, SAPLoadCase stiffnessCase, List<SAPModalCaseAppliedLoad> appliedLoads) : base(name)
        {
            mMaxModes = maxModes;
            mMinModes = minModes;
            mStiffnessCase = stiffnessCase;
            if (appliedLoads != null)
                mAppliedLoads = appliedLoads;
        }
    }
}
