using ETABSv1;
using Rhino.Geometry;
using System.Collections.Generic;
using System.Linq;
using ZenviNia.Structure.SAP;

namespace ZenviNia.Structure.Results
{
    public class SAPResultsExtractShearWallDesignSummarySet : ResultsExtract
    {
        public string mPier;


        public SAPResultsExtractShearWallDesignSummarySet() { }
        public SAPResultsExtractShearWallDesignSummarySet(string pier, List<int> stories, StructureAnalysisModel model) : base(stories, model) { mPier = pier; }

        /// <summary>
        /// Builds one pier result over the requested storeys. Storeys without matching rows still
        /// get entries in iStories and in both type lists, but they add no summaries.
        /// </summary>
        internal override object ExtractResults(cSapModel m, string directory, string fileID)
        {
            // The result stays a plain object unless the pier resolves, so callers have to check
            // its type before using it as a result set.
            object result = new object();

            PierLabel pierLabel = Model.cum.cxe.getByName(mPier);
            // Without a resolvable pier label there is nothing to filter by, so the plain object
            // is returned instead of a result set.
            if (pierLabel == null) { ggBasic.printMessage(StringTable.Lookup(32679)); return result; }

            // All rows for the pier are fetched once and then filtered per storey and per leg, so
            // the analysis model is queried only once per call.
            List<SAPResultsExtract.gj> values = SAPResultsExtract.gk.dzu(m, Model, pierLabel.Name);
            List<int> iStories = new List<int>();
            List<string> pierSectionTypes = new List<string>();
            List<string> designTypes = new List<string>();
            List<SAPResultsSetPierSummaryDesign> pierDesignSummaries = new List<SAPResultsSetPierSummaryDesign>();
            List<SAPResultsSetPierSummaryReo> pierReoSummaries = new List<SAPResultsSetPierSummaryReo>();
            for (int i = 0; i < ObjectIds.Count; i++)
            {
                BuildingStory story = Model.cum.cwe.getByID(ObjectIds[i]);
                if (story != null)
                    iStories.Add(story.ID);
                else
                {
                    // A storey ID that no longer resolves is reported and skipped, so it adds
                    // nothing to iStories or to the type lists and the lists stay aligned.
                    ggBasic.printMessage(StringTable.Lookup(28768));
                    continue;
                }

                List<SAPResultsExtract.gj> storyValues
                    = values.Where(x => x.dyh == story.Name).Select(x => x).ToList();
                // Section type and design type keep one value per storey: the first distinct value
                // among that storey's rows, or null when the storey has no rows, so both lists
                // stay parallel with iStories.
                pierSectionTypes.Add(storyValues.Select(x => x.dyl).Distinct().FirstOrDefault());
                designTypes.Add(storyValues.Select(x => x.dyk).Distinct().FirstOrDefault());
                List<string> legNames = storyValues.Select(x => x.dyo).Distinct().ToList();
                SAPResultsSetPierSummaryDesign designSummary = new SAPResultsSetPierSummaryDesign()
                { mPierLegs = legNames };
                SAPResultsSetPierSummaryReo reoSummary = new SAPResultsSetPierSummaryReo()
                { mPierLegs = legNames };
                // Each leg appends one inner list per field to the same per-storey summaries, so
                // index k of every field list belongs to legNames[k] for this storey.
                foreach (string legName in legNames)
                {
                    List<SAPResultsExtract.gj> valueLeg
                        = storyValues.Where(x => x.dyo == legName).Select(x => x).ToList();

                    designSummary.mPierLabel = mPier;
                    designSummary.mStory = story.Name;
                    // Every field below is read from the same valueLeg rows in the same order, so
                    // entry j of each list refers to station j of this leg.
                    designSummary.mStations.Add(valueLeg.Select(x => x.dyj).ToList());
                    designSummary.mDCRatio.Add(valueLeg.Select(x => x.dys).ToList());
                    designSummary.mStressCompLeft.Add(valueLeg.Select(x => x.dzc).ToList());
                    designSummary.mStressCompRight.Add(valueLeg.Select(x => x.dzd).ToList());
                    designSummary.mStressLimitLeft.Add(valueLeg.Select(x => x.dze).ToList());
                    designSummary.mStressLimitRight.Add(valueLeg.Select(x => x.dzf).ToList());
                    designSummary.mCDepthLeft.Add(valueLeg.Select(x => x.dzg).ToList());
                    designSummary.mCLimitLeft.Add(valueLeg.Select(x => x.dzh).ToList());
                    designSummary.mCDepthRight.Add(valueLeg.Select(x => x.dzi).ToList());
                    designSummary.mCLimitRight.Add(valueLeg.Select(x => x.dzj).ToList());
                    designSummary.mInelasticRotDemand.Add(valueLeg.Select(x => x.dzk).ToList());
                    designSummary.mInelasticRotCapacity.Add(valueLeg.Select(x => x.dzl).ToList());
                    designSummary.mNormCompStress.Add(valueLeg.Select(x => x.dzm).ToList());
                    designSummary.mNormCompStressLimit.Add(valueLeg.Select(x => x.dzn).ToList());
                    designSummary.mCDepth.Add(valueLeg.Select(x => x.dzo).ToList());
                    designSummary.mBZoneL.Add(valueLeg.Select(x => x.dzp).ToList());
                    designSummary.mBZoneR.Add(valueLeg.Select(x => x.dzq).ToList());
                    designSummary.mBZoneLength.Add(valueLeg.Select(x => x.dzr).ToList());
                    designSummary.mWarnMsg.Add(valueLeg.Select(x => x.dzs).ToList());
                    designSummary.mErrMsg.Add(valueLeg.Select(x => x.dzt).ToList());
                    // This adds the same summary object once per leg, so pierDesignSummaries holds
                    // repeated references: a storey with three legs contributes three entries that
                    // all point at one summary holding all three legs' data.
                    pierDesignSummaries.Add(designSummary);

                    reoSummary.mPierLabel = mPier;
                    reoSummary.mStory = story.Name;
                    reoSummary.mStations.Add(valueLeg.Select(x => x.dyj).ToList());
                    reoSummary.mEdgeBar.Add(valueLeg.Select(x => x.dym).ToList());
                    reoSummary.mEndBar.Add(valueLeg.Select(x => x.dym).ToList());
                    reoSummary.mBarSpacing.Add(valueLeg.Select(x => x.dyp).ToList());
                    reoSummary.mReinfPercent.Add(valueLeg.Select(x => x.dyq).ToList());
                    reoSummary.mCurrPercent.Add(valueLeg.Select(x => x.dyr).ToList());
                    reoSummary.mEdgeLeft.Add(valueLeg.Select(x => x.dyx).ToList());
                    reoSummary.mEdgeRight.Add(valueLeg.Select(x => x.dyy).ToList());
                    reoSummary.mAsLeft.Add(valueLeg.Select(x => x.dyz).ToList());
                    reoSummary.mAsRight.Add(valueLeg.Select(x => x.dza).ToList());
                    reoSummary.mShearAv.Add(valueLeg.Select(x => x.dzb).ToList());
                    reoSummary.mWarnMsg.Add(valueLeg.Select(x => x.dzs).ToList());
                    reoSummary.mErrMsg.Add(valueLeg.Select(x => x.dzt).ToList());
                    // As with the design summary, the storey's reo summary is added once per leg,
                    // and a storey with no legs adds nothing here.
                    pierReoSummaries.Add(reoSummary);
                }
            }

            // Pier leg lines are passed as null, so any geometry has to be attached to
            // mPierLegLines later.
            result = new SAPResultSetShearWallDesignPierResult(mPier, iStories, StringTable.Lookup(28836), StringTable.Lookup(28849),
                pierSectionTypes, designTypes, pierDesignSummaries, pierReoSummaries, null);
            return result;
        }
        internal List<object> ExtractResultObjects(cSapModel m, string directory, string fileID) => null;
    }

    public class SAPResultSetShearWallDesignPierResult : ResultSet
    {
        public string mPierLabel;
        public List<string> mPierSectionType;
        public List<string> mDesigntype;
        public List<SAPResultsSetPierSummaryDesign> mPierDesignSummaries = new List<SAPResultsSetPierSummaryDesign>();
        public List<SAPResultsSetPierSummaryReo> mPierReoSummaries = new List<SAPResultsSetPierSummaryReo>();
        public List<List<string>> mPierLegs;
        public List<List<Line>> mPierLegLines;

        public SAPResultSetShearWallDesignPierResult()
        {
        }

        public SAPResultSetShearWallDesignPierResult(string pierLabel, List<int> stories, string result, string unit,
            List<string> pierSectionType, List<string> designType, 
            List<SAPResultsSetPierSummaryDesign> pierDesignSummaries, List<SAPResultsSetPierSummaryReo> pierReoSummaries,
            List<List<Line>> pierLegLines) :
            base(stories, result, unit)
        {
            mPierLabel = pierLabel;
            mPierSectionType = pierSectionType;
            mDesigntype = designType;
            mPierLegLines = pierLegLines;
            mPierDesignSummaries = pierDesignSummaries;
            mPierReoSummaries = pierReoSummaries;
        }
    }
}
