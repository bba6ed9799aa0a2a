/*
 * Reads the composite beam design summary for each selected beam from the analysis model and packs
 * the results into one result set. Each beam id is resolved to a frame through the model registry
 * and queried by frame name. On success, the first returned row is appended to a set of parallel
 * lists, and the lowest and highest overall ratio are updated. A beam whose query fails, or that
 * returns no rows, is reported by message and left out of every list. The lists, the accepted ids
 * and the two extremes are then handed, without copying, to the result set class defined below.
 */
using System;
using Rhino.Geometry;
using System.Collections.Generic;
using System.Linq;
using ZenviNia.Structure.SAP;
using ETABSv1;

namespace ZenviNia.Structure.Results
{
    /// <summary>
    /// ExtractResults reads ObjectIds and Model from the base class, so it needs the ids and model
    /// that the two-argument constructor passes to the base.
    /// </summary>
    public class SAPResultsExtractCompositeBeamUtilisationSummarySet : ResultsExtract
    {
        public SAPResultsExtractCompositeBeamUtilisationSummarySet() { }
        public SAPResultsExtractCompositeBeamUtilisationSummarySet(System.Collections.Generic.List<int> ids, StructureAnalysisModel model) : base(ids, model) { }
        /// <summary>
        /// Queries each beam's composite design summary one at a time and collects the first result
        /// row per beam into parallel lists, together with the lowest and highest overall ratio.
        /// </summary>
        internal override object ExtractResults(cSapModel model, string file, string path)
        {
            // These single-element arrays are passed by ref and may be reallocated by the API;
            // only index 0 is read, so any further rows for a beam are dropped.
            int n = 1;
            // The API call below can replace these arrays, so their initial size only matters
            // until the first call.
            string[] names = new string[1];
            double[] beamFys = new double[1];
            double[] studDias = new double[1];
            string[] studLayouts = new string[1];
            bool[] shored = new bool[1];
            double[] cambers = new double[1];
            string[] passFail = new string[1];
            double[] reacLeft = new double[1];
            double[] reacRight = new double[1];
            double[] mmaxNeg = new double[1];
            double[] mmaxPos = new double[1];
            double[] pcc = new double[1];
            double[] overallRatio = new double[1];
            double[] studRatio = new double[1];
            double[] strPMRat = new double[1];
            double[] constPMRat = new double[1];
            double[] strShrRat = new double[1];
            double[] conShrRat = new double[1];
            double[] pCDLDfRat = new double[1];
            double[] sDLDfRat = new double[1];
            double[] lLDfRat = new double[1];
            double[] totCamberRat = new double[1];
            double[] freqRat = new double[1];
            double[] mdampRat = new double[1];
            // Each list below receives exactly one entry per accepted beam, in the order of
            // ObjectIds.
            List<string> designsect = new List<string>();
            List<double> beamFy = new List<double>();
            List<double> studDia = new List<double>();
            List<string> studLayout = new List<string>();
            List<bool> beamShored = new List<bool>();
            List<double> beamCamber = new List<double>();
            List<string> pass = new List<string>();
            List<double> rleft = new List<double>();
            List<double> rrt = new List<double>();
            List<double> negm = new List<double>();
            List<double> posm = new List<double>();
            List<double> pcR = new List<double>();
            List<double> olr = new List<double>();
            List<double> studr = new List<double>();
            List<double> pmr = new List<double>();
            List<double> cpmr = new List<double>();
            List<double> sr = new List<double>();
            List<double> csr = new List<double>();
            List<double> rPCDLDf = new List<double>();
            List<double> rSDLDf = new List<double>();
            List<double> rLLDf = new List<double>();
            List<double> rTotCam = new List<double>();
            List<double> rFreq = new List<double>();
            List<double> rMdamp = new List<double>();
            // Holds the ids of accepted beams rather than their frame names, and becomes the id
            // list of the result set.
            List<int> picking = new List<int>();
            // Both start at 0, which is what the result set receives when no beam is accepted.
            double mind = 0, maxd = 0;
            for (int i = 0; i < ObjectIds.Count; i++)
            {
                // A beam id that does not map to a SAPFrame makes cb null, and reading cb.Name
                // then throws.
                SAPFrame cb = Model.ModelRegistry.Elements2[ObjectIds[i]] as SAPFrame;
                // The API reports its row count through n, and n is tested only when the return
                // code is 0. A beam is accepted only when the call succeeds and returns at least
                // one row. Because n is shared across the loop, each call starts from the count
                // left by the previous beam.
                if (model.DesignCompositeBeam.GetSummaryResults(cb.Name, ref n, ref names
                        , ref beamFys, ref studDias, ref studLayouts, ref shored, ref cambers, ref passFail, ref reacLeft
                        , ref reacRight, ref mmaxNeg, ref mmaxPos, ref pcc, ref overallRatio, ref studRatio
                        , ref strPMRat, ref constPMRat, ref strShrRat, ref conShrRat, ref pCDLDfRat, ref sDLDfRat
                        , ref lLDfRat, ref totCamberRat, ref freqRat, ref mdampRat
                        , eItemType.Objects) == 0 && n > 0)
                {
                    // picking and all the result lists grow together, so index k in every list
                    // refers to the same beam.
                    picking.Add(ObjectIds[i]);
                    // Only row 0 of each returned array is copied, so each beam contributes a
                    // single summary row.
                    designsect.Add(names[0]);
                    beamFy.Add(beamFys[0]);
                    studDia.Add(studDias[0]);
                    studLayout.Add(studLayouts[0]);
                    beamShored.Add(shored[0]);
                    beamCamber.Add(cambers[0]);
                    pass.Add(passFail[0]);
                    rleft.Add(reacLeft[0]);
                    rrt.Add(reacRight[0]);
                    negm.Add(mmaxNeg[0]);
                    posm.Add(mmaxPos[0]);
                    pcR.Add(pcc[0]);
                    olr.Add(overallRatio[0]);
                    studr.Add(studRatio[0]);
                    pmr.Add(strPMRat[0]);
                    cpmr.Add(constPMRat[0]);
                    sr.Add(strShrRat[0]);
                    csr.Add(conShrRat[0]);
                    rPCDLDf.Add(pCDLDfRat[0]);
                    rSDLDf.Add(sDLDfRat[0]);
                    rLLDf.Add(lLDfRat[0]);
                    rTotCam.Add(totCamberRat[0]);
                    rFreq.Add(freqRat[0]);
                    rMdamp.Add(mdampRat[0]);
                }
                else
                {
                    // The continue skips the extremes update. Without it, overallRatio[0] could
                    // still hold a value from an earlier beam, or from the failed call, and that
                    // value would be counted toward the minimum or maximum.
                    ggBasic.printMessage(StringTable.Lookup(31774) + cb.Name);
                    continue;
                }
                // The first accepted beam sets both extremes, so a legitimate ratio of 0 is not
                // confused with the initial 0. If no beam is accepted, min and max both stay 0.
                if (picking.Count == 1)
                    maxd = mind = overallRatio[0];
                else
                {
                    // Worked example: accepted ratios of 0.8, 0.5 and 1.2 give min = max = 0.8
                    // after the first beam, then min = 0.5, then max = 1.2. Equal values change
                    // neither bound.
                    if (overallRatio[0] < mind)
                        mind = overallRatio[0];
                    if (overallRatio[0] > maxd)
                        maxd = overallRatio[0];
                }
            }
            // The constructor takes its lists by position, and most of them share the type
            // List<double>. Swapping two arguments would still compile but would attach values to
            // the wrong fields. The minimum is passed before the maximum.
            return new SAPResultsSetCompositeBeamUtilisationSummary(picking, StringTable.Lookup(29023), StringTable.Lookup(29163), designsect, beamFy
                    , studDia, studLayout, beamShored, beamCamber, pass, rleft, rrt, negm, posm, pcR, olr, studr, pmr, cpmr, sr, csr, rPCDLDf, rSDLDf, rLLDf
                    , rTotCam, rFreq, rMdamp, mind, maxd);
        }
        /// <summary>
        /// Returns null on every call, so no object list is produced by this extractor.
        /// </summary>
        internal List<object> GetObjectList(cSapModel model, string file, string path)
        {
            return null;
        }
    }
    /// <summary>
    /// A result set of parallel per-beam lists; every list has the same length as the ids passed to
    /// the base class, and the lists are stored by reference, not copied.
    /// </summary>
    public class SAPResultsSetCompositeBeamUtilisationSummary : ResultSet
    {
        /// <summary>
        /// These hold the extremes of mOverallRatio as computed by the extractor. Both are 0 when
        /// no beam was accepted.
        /// </summary>
        public double mMax, mMin;
        /// <summary>
        /// Entry k of each list below belongs to the id at position k in the base class id list.
        /// </summary>
        public List<String> mDesignSect;
        public List<double> mBeamFy;
        public List<double> mStudDia;
        public List<string> mStudLayout;
        public List<bool> mBeamShored;
        public List<double> mBeamCamber;
        /// <summary>
        /// Holds the pass or fail value as the string returned by the API. It is not converted to a
        /// bool.
        /// </summary>
        public List<string> mPassFail;
        public List<double> mReacLeft;
        public List<double> mReacRt;
        public List<double> mMmaxNeg;
        public List<double> mMmaxPos;
        public List<double> mPCC;
        public List<double> mOverallRatio;
        public List<double> mStudRatio;
        public List<double> mStrPMRat;
        public List<double> mConstPMRat;
        public List<double> mStrShrRat;
        public List<double> mConShrRat;
        public List<double> mPCDLDfRat;
        public List<double> mSDLDfRat;
        public List<double> mLLDfRat;
        public List<double> mTotCamDfRat;
        public List<double> mFreqRat;
        public List<double> mMdampRat;
        /// <summary>
        /// Leaves every list null and both extremes at 0, so readers must not assume the lists
        /// exist after this constructor.
        /// </summary>
        public SAPResultsSetCompositeBeamUtilisationSummary() { }
        /// <summary>
        /// Nothing here checks that the lists have equal lengths or match the id count, so
        /// alignment depends entirely on the caller. The extractor above keeps that alignment by
        /// appending to every list together.
        /// </summary>
        public SAPResultsSetCompositeBeamUtilisationSummary(List<int> ids, string result, String unit, List<string> designSect, List<double> beamFy, List<double> studDia
            , List<string> studLayout, List<bool> beamShored, List<double> beamCamber, List<string> passFail, List<double> reacLeft, List<double> reacRt, List<double> mmaxNeg
            , List<double> mmaxPos, List<double> pCC, List<double> overallRatio, List<double> studRatio, List<double> strPMRat, List<double> constPMRat, List<double> strShrRat
            , List<double> conShrRat, List<double> pCDLDfRat, List<double> sDLDfRat, List<double> lLDfRat, List<double> totCamDfRat, List<double> freqRat, List<double> mdampRat
            , double min, double max)
            : base(ids, result, unit)
        {
            // The extractor creates these lists locally and does not keep them after returning, so
            // this set ends up as their only holder in the code shown.
            mDesignSect = designSect;
            mBeamFy = beamFy;
            mStudDia = studDia;
            mStudLayout = studLayout;
            mBeamShored = beamShored;
            mBeamCamber = beamCamber;
            mPassFail = passFail;
            mReacLeft = reacLeft;
            mReacRt = reacRt;
            mMmaxNeg = mmaxNeg;
            mMmaxPos = mmaxPos;
            mPCC = pCC;
            mOverallRatio = overallRatio;
            mStudRatio = studRatio;
            mStrPMRat = strPMRat;
            mConstPMRat = constPMRat;
            mStrShrRat = strShrRat;
            mConShrRat = conShrRat;
            mPCDLDfRat = pCDLDfRat;
            mSDLDfRat = sDLDfRat;
            mLLDfRat = lLDfRat;
            mTotCamDfRat = totCamDfRat;
            mFreqRat = freqRat;
            mMdampRat = mdampRat;
            // The extremes are stored as given and are not recomputed from mOverallRatio. If that
            // list is edited later, mMin and mMax can fall out of step with it.
            mMin = min;
            mMax = max;
        }

    }
}
