using System.Collections.Generic;

namespace ZenviNia.Structure.Results
{
    /// <summary>
    /// Concrete column design summary. mMyOption holds per frame whether it was checked or
    /// designed; the other lists hold per frame one entry per station.
    /// </summary>
    public class SAPResultsSetConcColumnUtilisationSummary : SAPResultsSetSectionUtilisationSummary
    {
        public List<string> mMyOption = new List<string>();
        public List<List<double>> mLocation = new List<List<double>>(), mPMMArea = new List<List<double>>(), mPMMRatio = new List<List<double>>(), mAVMajor = new List<List<double>>(), mAVMinor = new List<List<double>>();
        public List<List<string>> mPMMCombo = new List<List<string>>(), mVMajorCombo = new List<List<string>>(), mVMinorCombo = new List<List<string>>(), mErrorSummary = new List<List<string>>(), mWarningSummary = new List<List<string>>();
    }
}
