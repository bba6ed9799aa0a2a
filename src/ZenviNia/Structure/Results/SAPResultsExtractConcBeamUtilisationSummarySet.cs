/*
 * Collects concrete beam design summaries for the frames in ObjectIds. For each id the frame is
 * looked up in the model registry, and the concrete design summary call is made with its name. On
 * success, every output array is copied into a per-frame list and the frame's design section is
 * recorded. A frame whose call fails gets a printed message and adds nothing to any list, so
 * actualIDs and every list stay index-aligned. The lists are handed to
 * SAPResultsSetConcBeamUtilisationSummary, whose outer index is the frame and whose inner index is
 * the summary item the call returned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ETABSv1;
using ZenviNia.Structure.SAP;

namespace ZenviNia.Structure.Results
{
    public class SAPResultsExtractConcBeamUtilisationSummarySet : ResultsExtract
    {
        public SAPResultsExtractConcBeamUtilisationSummarySet() : base() { }
        public SAPResultsExtractConcBeamUtilisationSummarySet(List<int> ids, StructureAnalysisModel model) : base(ids, model) { }
        internal override object ExtractResults(cSapModel db, string casecombo, string eleKey)
        {
            List<int> actualIDs = new List<int>();
            // These one-element arrays only seed the ref parameters; the call can replace them
            // with arrays sized to the number of items it reports.
            string[] frameNames = new string[1];
            string[] topCombo = new string[1];
            double[] topArea = new double[1];
            double[] topAreaReq = new double[1];
            double[] topAreaMin = new double[1];
            double[] topAreaRebar = new double[1];
            string[] botCombo = new string[1];
            double[] botArea = new double[1];
            double[] botAreaReq = new double[1];
            double[] botAreaMin = new double[1];
            double[] botAreaRebar = new double[1];
            string[] vMajorCombo = new string[1];
            double[] vMajorArea = new double[1];
            double[] vMajorAreaReq = new double[1];
            double[] vMajorAreaMin = new double[1];
            double[] vMajorAreaRebar = new double[1];
            double[] locations = new double[1];
            string[] tlCombo = new string[1];
            double[] tlArea = new double[1];
            string[] ttCombo = new string[1];
            double[] ttArea = new double[1];
            string[] errorSummaries = new string[1];
            string[] warningSummaries = new string[1];

            // Each outer list gains exactly one entry per frame whose summary call succeeds, and
            // never one for a failed frame.
            List<List<double>> locationsList = new List<List<double>>();
            List<List<string>> topComboList = new List<List<string>>();
            List<List<double>> topAreaList = new List<List<double>>();
            List<List<double>> topAreaReqList = new List<List<double>>();
            List<List<double>> topAreaMinList = new List<List<double>>();
            List<List<double>> topAreaRebarList = new List<List<double>>();
            List<List<string>> botComboList = new List<List<string>>();
            List<List<double>> botAreaList = new List<List<double>>();
            List<List<double>> botAreaReqList = new List<List<double>>();
            List<List<double>> botAreaMinList = new List<List<double>>();
            List<List<double>> botAreaRebarList = new List<List<double>>();
            List<List<string>> vMajorComboList = new List<List<string>>();
            List<List<double>> vMajorAreaList = new List<List<double>>();
            List<List<double>> vMajorAreaReqList = new List<List<double>>();
            List<List<double>> vMajorAreaMinList = new List<List<double>>();
            List<List<double>> vMajorAreaRebarList = new List<List<double>>();
            List<List<string>> tlComboList = new List<List<string>>();
            List<List<double>> tlAreaList = new List<List<double>>();
            List<List<string>> ttComboList = new List<List<string>>();
            List<List<double>> ttAreaList = new List<List<double>>();
            List<List<string>> errorsList = new List<List<string>>();
            List<List<string>> warningsList = new List<List<string>>();
            List<string> designSectionsList = new List<string>();

            // This starting value is overwritten by the summary call; the loop never reads it.
            int numberItems = 1;
            for (int i = 0; i < ObjectIds.Count; i++)
            {
                db.DesignConcrete.GetResultsAvailable();
                SAPFrame wire = Model.ModelRegistry.Elements2[ObjectIds[i]] as SAPFrame;
                // Only a zero return is treated as success, and only then is anything recorded.
                if (db.DesignConcrete.GetSummaryResultsBeam_2(wire.Name, ref numberItems, ref frameNames, ref locations, ref topCombo, ref topArea, ref topAreaReq, ref topAreaMin,
                    ref topAreaRebar, ref botCombo, ref botArea, ref botAreaReq, ref botAreaMin, ref botAreaRebar, ref vMajorCombo, ref vMajorArea, ref vMajorAreaReq, ref vMajorAreaMin, ref vMajorAreaRebar,
                    ref tlCombo, ref tlArea, ref ttCombo, ref ttArea, ref errorSummaries, ref warningSummaries, eItemType.Object) == 0)
                {
                    actualIDs.Add(ObjectIds[i]);
                    // ToList snapshots the arrays, because the same array variables are passed by
                    // ref again for the next frame; storing the arrays directly would let later
                    // frames overwrite earlier entries.
                    locationsList.Add(locations.ToList());

                    topComboList.Add(topCombo.ToList());
                    topAreaList.Add(topArea.ToList());
                    topAreaReqList.Add(topAreaReq.ToList());
                    topAreaMinList.Add(topAreaMin.ToList());
                    topAreaRebarList.Add(topAreaRebar.ToList());

                    botComboList.Add(botCombo.ToList());
                    botAreaList.Add(botArea.ToList());
                    botAreaReqList.Add(botAreaReq.ToList());
                    botAreaMinList.Add(botAreaMin.ToList());
                    botAreaRebarList.Add(botAreaRebar.ToList());

                    vMajorComboList.Add(vMajorCombo.ToList());
                    vMajorAreaList.Add(vMajorArea.ToList());
                    vMajorAreaReqList.Add(vMajorAreaReq.ToList());
                    vMajorAreaMinList.Add(vMajorAreaMin.ToList());
                    vMajorAreaRebarList.Add(vMajorAreaRebar.ToList());

                    tlComboList.Add(tlCombo.ToList());
                    tlAreaList.Add(tlArea.ToList());
                    ttComboList.Add(ttCombo.ToList());
                    ttAreaList.Add(ttArea.ToList());
                    errorsList.Add(errorSummaries.ToList());
                    warningsList.Add(warningSummaries.ToList());

                    // The section starts empty, so designSectionsList still gains one entry per
                    // successful frame and stays aligned with actualIDs even if the call does not
                    // fill it.
                    string designSection = "";
                    db.DesignConcrete.GetDesignSection(wire.Name, ref designSection);
                    designSectionsList.Add(designSection);
                }
                else
                    ggBasic.printMessage(StringTable.Lookup(29045) + wire.Name); 
            }

            // The two looked-up strings go to the base class's result and unit parameters; all the
            // other arguments are passed in the same order the constructor declares them.
            SAPResultsSetConcBeamUtilisationSummary rs = new SAPResultsSetConcBeamUtilisationSummary(actualIDs, designSectionsList, StringTable.Lookup(29306), StringTable.Lookup(29329), 
                locationsList, topComboList, topAreaList, topAreaReqList, topAreaMinList, topAreaRebarList,
                botComboList, botAreaList, botAreaReqList, botAreaMinList, botAreaRebarList, vMajorComboList, vMajorAreaList, vMajorAreaReqList, vMajorAreaMinList, 
                vMajorAreaRebarList, tlComboList, tlAreaList, ttComboList, ttAreaList,  errorsList, warningsList);
            
            return rs;
        }
        /// <summary>
        /// This returns null for any input.
        /// </summary>
        internal List<object> ExtractConcBeamObjects(cSapModel db, string casecombo, string eleKey) { return null; }
    }
    /// <summary>
    /// Holds the beam summary as parallel lists. The outer index matches the ids passed to the base
    /// class, and the inner index is the summary item within that frame.
    /// </summary>
    public class SAPResultsSetConcBeamUtilisationSummary : SAPResultsSetSectionUtilisationSummary
    {
        public List<List<double>> mLocation, mTopArea, mTopAreaReq, mTopAreaMin, mTopAreaProvided, mBotArea, mBotAreaReq, mBotAreaMin, mBotAreaProvided, mVmajorArea, mVmajorAreaReq, mVmajorAreaMin, mVmajorAreaProvided, mTLArea, mTTArea;
        public List<List<string>> mTopCombo, mBotCombo, mVmajorCombo, mTLCombo, mTTCombo, mErrorSummary, mWarningSummary;

        public SAPResultsSetConcBeamUtilisationSummary() : base() { }
        /// <summary>
        /// The lists are stored as references, not copies, so anything later added to a passed-in
        /// list shows up in this set too.
        /// </summary>
        public SAPResultsSetConcBeamUtilisationSummary(List<int> ids, List<string> designSections, string result, string unit, List<List<double>> location,
            List<List<string>> topCombo, List<List<double>> topArea, List<List<double>> topAreaReq, List<List<double>> topAreaMin, List<List<double>> topAreaProvided,
            List<List<string>> botCombo, List<List<double>> botArea, List<List<double>> botAreaReq, List<List<double>> botAreaMin, List<List<double>> botAreaProvided,
            List<List<string>> vMajorCombo, List<List<double>> vMajorArea, List<List<double>> vMajorAreaReq, List<List<double>> vMajorAreaMin, List<List<double>> vMajorAreaProvided,
            List<List<string>> tlCombo, List<List<double>> tlArea, List<List<string>> ttCombo, List<List<double>> ttArea, List<List<string>> errors, List<List<string>> warnings)
            : base(ids, designSections, result,  unit)
        {
            mLocation = location;
            mTopCombo = topCombo;
            mTopArea = topArea;
            mTopAreaReq = topAreaReq;
            mTopAreaMin = topAreaMin;
            // The Provided fields receive the rebar-area outputs of the summary call
            // (topAreaRebar, botAreaRebar, vMajorAreaRebar).
            mTopAreaProvided = topAreaProvided;
            mBotCombo = botCombo;
            mBotArea = botArea;
            mBotAreaReq = botAreaReq;
            mBotAreaMin = botAreaMin;
            mBotAreaProvided = botAreaProvided;
            mVmajorCombo = vMajorCombo;
            mVmajorArea = vMajorArea;
            mVmajorAreaReq = vMajorAreaReq;
            mVmajorAreaMin = vMajorAreaMin;
            mVmajorAreaProvided = vMajorAreaProvided;
            mTLCombo = tlCombo;
            mTLArea = tlArea;
            mTTCombo = ttCombo;
            mTTArea = ttArea;
            mErrorSummary = errors;
            mWarningSummary = warnings;
        }
    }
}
