/*
 * Builds a per-storey shear wall design and reinforcement summary for one named pier and wraps it
 * in a result set. ExtractResults finds the pier label and reads all of that pier's summary rows
 * once. For each requested storey ID it filters those rows by storey name and groups them by leg.
 * Each summary field therefore becomes a list of per-leg lists of per-station values.
 * SAPResultSetShearWallDesignPierResult holds these lists alongside the base result set's stories,
 * result name and unit.
 */
using ETABSv1;
using Rhino.Geometry;
using System.Collections.Generic;
using System.Linq;
using ZenviNia.Structure.SAP;

namespace ZenviNia.Structure.Results
{
    /// <summary>
    /// Extracts results for the single pier named in mPier. If that name matches no pier label,
    /// ExtractResults prints a message and returns a bare object instead of a result set.
    /// </summary>
    public class SAPResultsExtractShearWallDesignSummarySet : ResultsExtract
    {
        /// <summary>
        /// Pier name used for the label lookup and copied onto every summary and onto the result.
        /// </summary>
        public string mPier;


        public SAPResultsExtractShearWallDesignSummarySet() { }
        public SAPResultsExtractShearWallDesignSummarySet(string pier, List<int> stories, StructureAnalysisModel model) : base(stories, model) { mPier = pier; }

        /// <summary>
        /// Reads the rows once, then walks the requested storeys in ObjectIds order. Callers must
        /// check the returned type, because the failure path returns a plain object.
        /// </summary>
        internal override object ExtractResults(cSapModel m, string directory, string fileID)
        {
            object result = new object();

            PierLabel pierLabel = Model.ModelRegistry.PierLabels.getByName(mPier);
            // Returns the new object() created above, which is not a
            // SAPResultSetShearWallDesignPierResult.
            if (pierLabel == null) { ggBasic.printMessage(StringTable.Lookup(32679)); return result; }

            // Rows for every storey of this pier come from this one call and are filtered in
            // memory below.
            List<SAPResultsExtract.PierSummaryRow> values = SAPResultsExtract.PierSummaryRow.Read(m, Model, pierLabel.Name);
            List<int> iStories = new List<int>();
            List<string> pierSectionTypes = new List<string>();
            List<string> designTypes = new List<string>();
            List<SAPResultsSetPierSummaryDesign> pierDesignSummaries = new List<SAPResultsSetPierSummaryDesign>();
            List<SAPResultsSetPierSummaryReo> pierReoSummaries = new List<SAPResultsSetPierSummaryReo>();
            // ObjectIds are looked up as storey IDs, and an unknown ID is reported and skipped.
            // iStories, pierSectionTypes and designTypes stay aligned with each other but can be
            // shorter than ObjectIds; for example, IDs [3, 99, 5] with 99 unknown give iStories
            // [3, 5].
            for (int i = 0; i < ObjectIds.Count; i++)
            {
                BuildingStory story = Model.ModelRegistry.Levels.getByID(ObjectIds[i]);
                if (story != null)
                    iStories.Add(story.ID);
                else
                {
                    ggBasic.printMessage(StringTable.Lookup(28768));
                    continue;
                }

                // Rows are matched to the storey by name, not by ID.
                List<SAPResultsExtract.PierSummaryRow> storyValues
                    = values.Where(x => x.Story == story.Name).Select(x => x).ToList();
                // Only the first distinct value is kept. A storey with no rows adds null here,
                // which keeps this list and the next one aligned with iStories.
                pierSectionTypes.Add(storyValues.Select(x => x.PierSecType).Distinct().FirstOrDefault());
                designTypes.Add(storyValues.Select(x => x.DesignType).Distinct().FirstOrDefault());
                // Distinct keeps first-seen order. Rows with legs A, A, B give ["A", "B"], so
                // mStations[0] below holds leg A's stations and mStations[1] holds leg B's.
                List<string> legNames = storyValues.Select(x => x.PierLeg).Distinct().ToList();
                // Both summaries receive the same legNames list instance, so changing one
                // summary's mPierLegs changes the other's.
                SAPResultsSetPierSummaryDesign designSummary = new SAPResultsSetPierSummaryDesign()
                { mPierLegs = legNames };
                SAPResultsSetPierSummaryReo reoSummary = new SAPResultsSetPierSummaryReo()
                { mPierLegs = legNames };
                foreach (string legName in legNames)
                {
                    // Every field list below is projected from this same valueLeg list. Index j
                    // therefore refers to the same row in mStations, mDCRatio and each other field
                    // of this leg.
                    List<SAPResultsExtract.PierSummaryRow> valueLeg
                        = storyValues.Where(x => x.PierLeg == legName).Select(x => x).ToList();

                    // Label and storey are reassigned on every leg with the same values.
                    designSummary.mPierLabel = mPier;
                    designSummary.mStory = story.Name;
                    designSummary.mStations.Add(valueLeg.Select(x => x.Station).ToList());
                    designSummary.mDCRatio.Add(valueLeg.Select(x => x.DCRatio).ToList());
                    designSummary.mStressCompLeft.Add(valueLeg.Select(x => x.StressCompLeft).ToList());
                    designSummary.mStressCompRight.Add(valueLeg.Select(x => x.StressCompRight).ToList());
                    designSummary.mStressLimitLeft.Add(valueLeg.Select(x => x.StressLimitLeft).ToList());
                    designSummary.mStressLimitRight.Add(valueLeg.Select(x => x.StressLimitRight).ToList());
                    designSummary.mCDepthLeft.Add(valueLeg.Select(x => x.CDepthLeft).ToList());
                    designSummary.mCLimitLeft.Add(valueLeg.Select(x => x.CLimitLeft).ToList());
                    designSummary.mCDepthRight.Add(valueLeg.Select(x => x.CDepthRight).ToList());
                    designSummary.mCLimitRight.Add(valueLeg.Select(x => x.CLimitRight).ToList());
                    designSummary.mInelasticRotDemand.Add(valueLeg.Select(x => x.InelasticRotDemand).ToList());
                    designSummary.mInelasticRotCapacity.Add(valueLeg.Select(x => x.InelasticRotCapacity).ToList());
                    designSummary.mNormCompStress.Add(valueLeg.Select(x => x.NormCompStress).ToList());
                    designSummary.mNormCompStressLimit.Add(valueLeg.Select(x => x.NormCompStressLimit).ToList());
                    designSummary.mCDepth.Add(valueLeg.Select(x => x.CDepth).ToList());
                    designSummary.mBZoneL.Add(valueLeg.Select(x => x.BZoneL).ToList());
                    designSummary.mBZoneR.Add(valueLeg.Select(x => x.BZoneR).ToList());
                    designSummary.mBZoneLength.Add(valueLeg.Select(x => x.BZoneLength).ToList());
                    designSummary.mWarnMsg.Add(valueLeg.Select(x => x.WarnMsg).ToList());
                    designSummary.mErrMsg.Add(valueLeg.Select(x => x.ErrMsg).ToList());
                    // The summary object is added once, on the first leg, so a storey with three
                    // legs contributes one entry holding all three legs' data.
                    if (legName == legNames[0]) pierDesignSummaries.Add(designSummary);

                    // The reo summary keeps its own stations, warnings and errors, built from the
                    // same rows. Its per-leg and per-station indexes therefore match the design
                    // summary's.
                    reoSummary.mPierLabel = mPier;
                    reoSummary.mStory = story.Name;
                    reoSummary.mStations.Add(valueLeg.Select(x => x.Station).ToList());
                    reoSummary.mEdgeBar.Add(valueLeg.Select(x => x.EdgeBar).ToList());
                    reoSummary.mEndBar.Add(valueLeg.Select(x => x.EndBar).ToList());
                    reoSummary.mBarSpacing.Add(valueLeg.Select(x => x.BarSpacing).ToList());
                    reoSummary.mReinfPercent.Add(valueLeg.Select(x => x.ReinfPercent).ToList());
                    reoSummary.mCurrPercent.Add(valueLeg.Select(x => x.CurrPercent).ToList());
                    reoSummary.mEdgeLeft.Add(valueLeg.Select(x => x.EdgeLeft).ToList());
                    reoSummary.mEdgeRight.Add(valueLeg.Select(x => x.EdgeRight).ToList());
                    reoSummary.mAsLeft.Add(valueLeg.Select(x => x.AsLeft).ToList());
                    reoSummary.mAsRight.Add(valueLeg.Select(x => x.AsRight).ToList());
                    reoSummary.mShearAv.Add(valueLeg.Select(x => x.ShearAv).ToList());
                    reoSummary.mWarnMsg.Add(valueLeg.Select(x => x.WarnMsg).ToList());
                    reoSummary.mErrMsg.Add(valueLeg.Select(x => x.ErrMsg).ToList());
                    // As with the design summary, the storey's reo summary is added once per storey,
                    // and a storey with no legs adds nothing here.
                    if (legName == legNames[0]) pierReoSummaries.Add(reoSummary);
                }
            }

            // The result name and unit come from the string table, and leg lines are passed as
            // null. The summary lists can be shorter than iStories when a storey has no rows, so
            // each summary's mStory identifies its storey rather than its position.
            result = new SAPResultSetShearWallDesignPierResult(mPier, iStories, StringTable.Lookup(28836), StringTable.Lookup(28849),
                pierSectionTypes, designTypes, pierDesignSummaries, pierReoSummaries, null);
            return result;
        }
        internal List<object> ExtractResultObjects(cSapModel m, string directory, string fileID) => null;
    }

    /// <summary>
    /// Holds one pier's shear wall design output. The section type and design type lists are
    /// aligned with the resolved storeys, and the design and reo summaries hold per-leg,
    /// per-station values.
    /// </summary>
    public class SAPResultSetShearWallDesignPierResult : ResultSet
    {
        public string mPierLabel;
        public List<string> mPierSectionType;
        public List<string> mDesigntype;
        /// <summary>
        /// These initial empty lists only survive the parameterless constructor; the full
        /// constructor replaces them with the lists it is given.
        /// </summary>
        public List<SAPResultsSetPierSummaryDesign> mPierDesignSummaries = new List<SAPResultsSetPierSummaryDesign>();
        public List<SAPResultsSetPierSummaryReo> mPierReoSummaries = new List<SAPResultsSetPierSummaryReo>();
        public List<List<string>> mPierLegs;
        public List<List<Line>> mPierLegLines;

        public SAPResultSetShearWallDesignPierResult()
        {
        }

        /// <summary>
        /// Stories, result and unit go to the ResultSet base. The remaining arguments are stored as
        /// references to the caller's lists, so later changes to those lists show through here.
        /// </summary>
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
