/*
 * Stores modal results for one case as parallel per-mode lists: mode numbers, periods,
 * frequencies, eigenvalues, modal mass and stiffness, participation vectors and one displaced
 * point list per mode shape. The parameterless constructor leaves every list empty. The full
 * constructor copies the number arrays into the lists and keeps the caller's vector and mode-shape
 * lists. Index k in each list refers to the k-th entry the caller supplied, so the lists line up
 * only if the caller's arrays and lists line up.
 */
using System.Collections.Generic;
namespace ZenviNia.Structure.Results
{
    /// <summary>
    /// Modal results for one case, with one entry per mode in each list.
    /// </summary>
    public class ResultSetModalFreq:ResultSet
    {
        /// <summary>
        /// mModes is built from the modes array with zero entries renumbered, so its count is
        /// always modes.Length, whatever the lengths of the other arrays.
        /// </summary>
        public List<int> mModes = new List<int>();
        public List<double> mPeriods = new List<double>();
        public List<double> mFreqs = new List<double>();
        public List<double> mCircFreqs = new List<double>();
        public List<double> mEigens = new List<double>();
        public List<double> mModalMass = new List<double>();
        public List<double> mModalStiff = new List<double>();
        
        /// <summary>
        /// Each Vector3d holds one mode's X, Y and Z values. The full constructor replaces these
        /// empty defaults with the caller's lists.
        /// </summary>
        public List<Rhino.Geometry.Vector3d> mTranslationParticipationFactors = new List<Rhino.Geometry.Vector3d>();
        public List<Rhino.Geometry.Vector3d> mRotationParticipationFactors = new List<Rhino.Geometry.Vector3d>();

        public List<Rhino.Geometry.Vector3d> mTranslationMassParticipatingRatios = new List<Rhino.Geometry.Vector3d>();//质量比
        public List<Rhino.Geometry.Vector3d> mTranslationMassAccumulativeParticipatingRatios = new List<Rhino.Geometry.Vector3d>();
        public List<Rhino.Geometry.Vector3d> mRotationMassParticipatingRatios = new List<Rhino.Geometry.Vector3d>();
        public List<Rhino.Geometry.Vector3d> mRotationMassAccumalativeParticipatingRatios = new List<Rhino.Geometry.Vector3d>();

        /// <summary>
        /// One inner list per mode shape, each holding displaced node points.
        /// </summary>
        public List<List<Rhino.Geometry.Point3d>> mModeShapes =
            new List<List<Rhino.Geometry.Point3d>>();

        public ResultSetModalFreq()
        { }
        public ResultSetModalFreq(string caseID, double[] modes, double[] periods, double[] freqs, 
            double[] cfreqs, double[] eigens, double[] modalMass, double[] modalStiffness, List<Rhino.Geometry.Vector3d> translationParticipationFactors, List<Rhino.Geometry.Vector3d> rotationParticipationFactors, List<Rhino.Geometry.Vector3d> transtionMassParticipatingRatios, List<Rhino.Geometry.Vector3d> translationMassAccumulativeParticipatingRatios, List<Rhino.Geometry.Vector3d> rotationMassParticipatingRatios, List<Rhino.Geometry.Vector3d> rotationMassAccumulativeParticipatingRatios, List<List<Rhino.Geometry.Point3d>> modeShapes)
        {
            // Only mCase is set here. The parameterless base constructor runs, so mIDs, mResult
            // and mUnit stay null.
            mCase = caseID;
            // A mode number of 0 is replaced by its 1-based position. For example, modes {0, 0, 0}
            // become 1, 2, 3.
            for(int i =0;i<modes.Length;++i)
            {
                // The cast truncates, so 3.0 gives 3 and a stored value of 2.9 would give 2.
                int d = (int)modes[i];
                mModes.Add( d==0? i+1:d);
            }
            // The arrays are copied into the lists with AddRange, but the vector lists and mode
            // shapes below are stored as the same objects the caller passed.
            mPeriods.AddRange(periods);
            mFreqs.AddRange(freqs);
            mCircFreqs.AddRange(cfreqs);
            mEigens.AddRange(eigens);
            mModalMass.AddRange(modalMass);
            mModalStiff.AddRange(modalStiffness);
            mTranslationParticipationFactors = translationParticipationFactors;
            mRotationParticipationFactors = rotationParticipationFactors;
            mTranslationMassParticipatingRatios = transtionMassParticipatingRatios;
            mTranslationMassAccumulativeParticipatingRatios = translationMassAccumulativeParticipatingRatios;
            mRotationMassParticipatingRatios = rotationMassParticipatingRatios;
            mRotationMassAccumalativeParticipatingRatios = rotationMassAccumulativeParticipatingRatios;
            mModeShapes = modeShapes;
        }
    }
}
