/*
 * Holds a frame's utilisation summary in public fields for subclasses to fill: maximum and minimum
 * values, lists of ratio types, locations, ratios and cases, and error and warning text.
 */
using System.Collections.Generic;
using ETABSv1;
namespace ZenviNia.Structure.Results
{
    public abstract class SAPResultsSetFramUtilisationSummary : SAPResultsSetSectionUtilisationSummary
    {
        /// <summary>
        /// Both start at zero, so mMin stays 0 for all-positive ratios unless a subclass assigns
        /// it.
        /// </summary>
        public double mMax = 0, mMin = 0;
        public List<string> mRatioType = new List<string>();
        public List<double> mLocation = new List<double>();
        public List<double> mRatio = new List<double>();
        public List<string> mCases = new List<string>();
        public List<string> mErrorSummaries = new List<string>();
        public List<string> mWarningSummaries = new List<string>();
        protected SAPResultsSetFramUtilisationSummary()
        {
        }
        public enum RatioType { PMM, Major_shear, Minor_shear, Major_beam_column_capacity_ratio, Minor_beam_column_capacity_ratio, Other }
    }
}
