/*
 * Defines a response-spectrum load case and writes it into the model through the program's
 * response-spectrum case calls. The constructor swaps null options and loads for defaults, so
 * AddToModel can read them without checks. AddToModel creates the case, builds one array slot per
 * applied load, then sets loads, modal case, combinations, damping and eccentricity by case name.
 */
using System.Collections.Generic;

namespace ZenviNia.Structure.SAP
{
    /// <summary>
    /// Response-spectrum case on the modes of a modal case, with its applied spectrum loads,
    /// combination options, diaphragm eccentricity ratio and damping.
    /// </summary>
    public class SAPLoadCaseResponseSpectrum : SAPLoadCase
    {
        internal SAPResponseSpectrumModalCombOptions mOptions;
        internal SAPLoadCaseModal mModalCase;
        internal List<SAPResponseSpectrumAppliedLoad> mLoads;
        internal double mEccentricity, mDamping;

        public SAPLoadCaseResponseSpectrum(string name, SAPResponseSpectrumModalCombOptions options, SAPLoadCaseModal modalCase, List<SAPResponseSpectrumAppliedLoad> loads, double eccentricity, double damping)
            : base(name)
        {
            // Null options become defaults and null loads an empty list, so AddToModel reads both
            // without null checks.
            mOptions = options ?? new SAPResponseSpectrumModalCombOptions();
            mModalCase = modalCase;
            mLoads = loads ?? new List<SAPResponseSpectrumAppliedLoad>();
            mEccentricity = eccentricity;
            mDamping = damping;
        }

        public override string ToString() => "LOADCASE " + Name + " TYPE RESPONSESPECTRUM";

        /// <summary>
        /// The translational scale factors (length per second squared) scale by scale; the modal
        /// case must already be in the model.
        /// </summary>
        internal override bool AddToModel(ETABSv1.cSapModel model, double scale)
        {
            ETABSv1.cCaseResponseSpectrum rs = model.LoadCases.ResponseSpectrum;
            // Every later call addresses the case by Name, so it must exist first; failing here
            // returns false with nothing else written.
            if (rs.SetCase(Name) != 0)
                return false;
            int n = mLoads.Count;
            // Parallel arrays: index i of each describes load i.
            string[] dir = new string[n], func = new string[n], csys = new string[n];
            double[] sf = new double[n], ang = new double[n];
            for (int i = 0; i < n; i++)
            {
                SAPResponseSpectrumAppliedLoad l = mLoads[i];
                dir[i] = l.mDirection.ToString();
                func[i] = l.mFunction;
                // Only U1 to U3 carry length, so only they scale: with scale 1000, 9.81 on U1
                // becomes 9810, while R1 stays 9.81.
                sf[i] = l.mScaleFactor * (l.mDirection <= SAPResponseAnalysisAppliedLoad.DIRECTION.U3 ? scale : 1);
                csys[i] = "Global";
                ang[i] = l.mAngle;
            }
            // With no loads, SetLoads is skipped.
            if (n > 0)
                rs.SetLoads(Name, n, ref dir, ref func, ref sf, ref csys, ref ang);
            if (mModalCase != null)
                rs.SetModalCase(Name, mModalCase.Name);
            // The enums count from zero and the program's codes from one, so mModalComb 0 is sent
            // as 1.
            rs.SetModalComb(Name, (int)mOptions.mModalComb + 1, mOptions.mF1, mOptions.mF2, mOptions.mTd);
            rs.SetDirComb(Name, (int)mOptions.mDirComb + 1, mOptions.mDirScale);
            rs.SetDampConstant(Name, mDamping);
            rs.SetEccentricity(Name, mEccentricity);
            return true;
        }
    }
}
