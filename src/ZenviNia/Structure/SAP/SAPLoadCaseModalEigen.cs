/*
 * Holds an eigenvector modal case's own settings on top of the shared modal fields. The full
 * constructor passes mode counts, stiffness case and loads to the base, then stores the eigen
 * values.
 */
using System.Collections.Generic;

namespace ZenviNia.Structure.SAP
{
    /// <summary>
    /// Eigenvector modal case: frequency shift and cutoff (cycles per time), convergence tolerance
    /// and whether the shift is automatic.
    /// </summary>
    public class SAPLoadCaseModalEigen : SAPLoadCaseModal
    {
        internal double mShiftFrequency, mCutoffFrequency, mConvergenceTolerance = 1e-9;
        internal bool mAutoShift = true;

        public SAPLoadCaseModalEigen() { }
        /// <summary>
        /// Keeps the base defaults: at most 12 modes, at least 1, and no stiffness case.
        /// </summary>
        public SAPLoadCaseModalEigen(string name) : base(name) { }

        /// <summary>
        /// A null appliedLoads keeps the base's empty list.
        /// </summary>
        public SAPLoadCaseModalEigen(string name, int maxModes, int minModes, double shift, double cutoff, double tolerance, bool autoShift, SAPLoadCase stiffnessCase, List<SAPModalCaseAppliedLoad> appliedLoads)
            : base(name, maxModes, minModes, stiffnessCase, appliedLoads)
        {
            mShiftFrequency = shift;
            mCutoffFrequency = cutoff;
            mConvergenceTolerance = tolerance;
            mAutoShift = autoShift;
        }

        public override string ToString() => "LOADCASE " + Name + " TYPE MODAL EIGEN";
    }
}
