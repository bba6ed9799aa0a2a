/*
 * Turns ETABS display-table rows into material-list result sets, and defines holders for pier
 * design and reinforcement summaries. Each extractor opens a DisplayTable, reads named columns
 * from every TableRow as text, and hands that text to SAPResultMaterialListByObject, which parses
 * the numbers. The story and section extractors first gather the distinct values of one column,
 * then make a second pass over all rows for each value. Their result holds one
 * SAPResultsSetMaterialListByObject per story or section, alongside a list of the names. The pier
 * classes only carry data that other code fills, and they label themselves by pier and story.
 */
using System;
using System.Collections.Generic;
using ZenviNia.Structure;
using ZenviNia.Structure.Results;

namespace ZenviNia.Structure.Results
{
    /// <summary>
    /// Plain data holder: every nested list starts empty, while mPierLabel, mStory and mPierLegs
    /// start null, so readers must check those three before use.
    /// </summary>
    public class SAPResultsSetPierSummaryDesign : ResultSet
    {
        public string mPierLabel = null, mStory = null;
        public List<string> mPierLegs = null;
        public List<List<string>> mStations = new List<List<string>>();
        public List<List<double>> mDCRatio = new List<List<double>>();
        public List<List<double>> mStressCompLeft = new List<List<double>>();
        public List<List<double>> mStressCompRight = new List<List<double>>();
        public List<List<double>> mStressLimitLeft = new List<List<double>>();
        public List<List<double>> mStressLimitRight = new List<List<double>>();
        public List<List<double>> mCDepthLeft = new List<List<double>>();
        public List<List<double>> mCLimitLeft = new List<List<double>>();
        public List<List<double>> mCDepthRight = new List<List<double>>();
        public List<List<double>> mCLimitRight = new List<List<double>>();
        public List<List<double>> mInelasticRotDemand = new List<List<double>>();
        public List<List<double>> mInelasticRotCapacity = new List<List<double>>();
        public List<List<double>> mNormCompStress = new List<List<double>>();
        public List<List<double>> mNormCompStressLimit = new List<List<double>>();
        public List<List<double>> mCDepth = new List<List<double>>();
        public List<List<double>> mBZoneL = new List<List<double>>();
        public List<List<double>> mBZoneR = new List<List<double>>();
        public List<List<double>> mBZoneLength = new List<List<double>>();
        public List<List<String>> mWarnMsg = new List<List<string>>();
        public List<List<String>> mErrMsg = new List<List<string>>();
        public SAPResultsSetPierSummaryDesign(): base() { }

        /// <summary>
        /// A null label or story concatenates as empty text, so a set with only mStory "L3" prints
        /// "Pier: story:L3".
        /// </summary>
        public override string ToString()
        {
            return "Pier:" + mPierLabel + " story:" + mStory;
        }
    }

    /// <summary>
    /// Reinforcement counterpart of the design summary, with the same null defaults for label,
    /// story and legs. mBarSpacing, mReinfPercent and mCurrPercent are declared together but are
    /// three separate empty lists.
    /// </summary>
    public class SAPResultsSetPierSummaryReo: ResultSet
    {
        public string mPierLabel = null, mStory = null;
        public List<string> mPierLegs = null;
        public List<List<string>> mStations = new List<List<string>>();
        public List<List<string>> mEdgeBar = new List<List<string>>();
        public List<List<string>> mEndBar = new List<List<string>>();
        public List<List<double>> mBarSpacing = new List<List<double>>(), mReinfPercent = new List<List<double>>(), mCurrPercent = new List<List<double>>();
        public List<List<double>> mEdgeLeft = new List<List<double>>();
        public List<List<double>> mEdgeRight = new List<List<double>>();
        public List<List<double>> mAsLeft = new List<List<double>>();
        public List<List<double>> mAsRight = new List<List<double>>();
        public List<List<double>> mShearAv = new List<List<double>>();
        public List<List<String>> mWarnMsg = new List<List<string>>();
        public List<List<String>> mErrMsg = new List<List<string>>();
        public SAPResultsSetPierSummaryReo(): base() { }

        public override string ToString()
        {
            return "Pier:" + mPierLabel + " story:" + mStory;
        }
    }

    /// <summary>
    /// Lists material quantities for the whole model as one flat set, with no split by story or
    /// section.
    /// </summary>
    public class SAPResultsExtractMaterialListByObject : ResultsExtract
    {
        public List<string> ObjectFilters;
        /// <summary>
        /// The filter list is passed to the base as its name references and is also kept in
        /// ObjectFilters.
        /// </summary>
        public SAPResultsExtractMaterialListByObject(List<string> filters, StructureAnalysisModel mb): base(filters, mb)
        {
            ObjectFilters = filters;
        }
        /// <summary>
        /// Rows come from the table selected with an empty item and the IsCombo flag. The message
        /// becomes the set's second text, and version is not added to it here, unlike in the story
        /// and section extractors.
        /// </summary>
        internal override object ExtractResults(ETABSv1.cSapModel sapModel, String message, String version)
        {
            DisplayTable ml = new DisplayTable(sapModel, "1");
            ml.SetSelectedItem("", IsCombo);
            List<SAPResultMaterialListByObject> results = new List<SAPResultMaterialListByObject>();
            foreach (TableRow r in ml.Rows)
            {
                // The initial values are overwritten by each out argument; whatever the row gives
                // for a missing key reaches the constructor, whose TryParse turns unreadable
                // numbers into 0.
                String objectType = "", material = "", weight = "", pieces = "", studs = "";
                r.TryGetValueWithKey("ObjectType", out objectType);
                r.TryGetValueWithKey("Material", out material);
                r.TryGetValueWithKey("Weight", out weight);
                r.TryGetValueWithKey("NumberPieces", out pieces);
                r.TryGetValueWithKey("NumberStuds", out studs);
                // Story, section, unit weight and length are passed as empty text, so Length and
                // UnitWeight are 0 in every entry.
                results.Add(new SAPResultMaterialListByObject("", "", objectType, material, weight, "", "", pieces, studs));
            }
            return new SAPResultsSetMaterialListByObject(results, "Material List", message);
        }
    }

    /// <summary>
    /// Splits the material list by story; the story names passed in go only to the base class.
    /// </summary>
    public class SAPResultsExtractMaterialListByStory : ResultsExtract
    {
        public SAPResultsExtractMaterialListByStory(List<string> storyNames, StructureAnalysisModel mb) : base(storyNames, mb)
        {
        }
        internal override object ExtractResults(ETABSv1.cSapModel sapModel, String message, String version)
        {
            DisplayTable ml = new DisplayTable(sapModel, "1");
            // Reads the rows with one empty item name and the IsCombo flag, before any grouping by
            // story.
            ml.ReadDisplayRows(new List<string>() { "" }, new List<string>() { "" }, new List<bool>() { IsCombo }, true);
            SAPResultsSetMaterialListByStory ret = new SAPResultsSetMaterialListByStory("Material List by Story", message + "\n CaseName:" + version);

            // First pass: collects each story text that a row has. The set compares
            // case-sensitively while the per-story match below ignores case, so "L1" and "l1"
            // become two stories, and each gathers the rows of both spellings.
            HashSet<String> stories = new HashSet<string>() { };
            foreach (TableRow r in ml.Rows)
            {
                String story;
                if (r.TryGetValueWithKey(StringTable.Lookup(29812), out story))
                    stories.Add(story);
            }
            // Second pass: every row is rescanned for each distinct story, so the work grows with
            // stories times rows.
            foreach (String story in stories)
            {
                ret.BuildingStories.Add(story);
                List<SAPResultMaterialListByObject> results = new List<SAPResultMaterialListByObject>();
                List<double> storyAreas = new List<double>();
                foreach (TableRow r in ml.Rows)
                {
                    String storyi;
                    r.TryGetValueWithKey(StringTable.Lookup(29812), out storyi);
                    // Rows with no story, or an empty one, are never grouped; an empty story name
                    // collected above still gets an entry with no rows and an area of 0.
                    if (!String.IsNullOrEmpty(storyi) && String.Compare(story, storyi, true) == 0)
                    {
                        String objectType = "", material = "", weight = "", unitweight = "", pieces = "", studs = "";
                        String storyarea;
                        if (r.TryGetValueWithKey(StringTable.Lookup(29835), out storyarea))
                        {
                            // Double.Parse throws on text it cannot read, unlike the TryParse used
                            // for the other numbers, so one unreadable area ends the whole
                            // extraction.
                            storyAreas.Add(Double.Parse(storyarea));
                        }
                        r.TryGetValueWithKey(StringTable.Lookup(29849), out objectType);
                        r.TryGetValueWithKey(StringTable.Lookup(29870), out material);
                        r.TryGetValueWithKey(StringTable.Lookup(29906), out weight);
                        r.TryGetValueWithKey(StringTable.Lookup(29931), out unitweight);
                        r.TryGetValueWithKey(StringTable.Lookup(29944), out pieces);
                        r.TryGetValueWithKey(StringTable.Lookup(29963), out studs);
                        // Section and length stay empty here, so Length is 0 for these entries.
                        results.Add(new SAPResultMaterialListByObject(story, "", objectType, material, weight, unitweight, "", pieces, studs));
                    }
                }
                // Takes the first area found for the story, or 0 if no row for that story
                // carried an area value. BuildingStories, StoryAreas and MaterialListResults stay
                // index-aligned, one entry per story.
                ret.StoryAreas.Add(storyAreas.Count > 0 ? storyAreas[0] : 0);
                ret.MaterialListResults.Add(new SAPResultsSetMaterialListByObject(results, "Material List " + story, message + "\n CaseName:" + version));
            }
            return ret;
        }
    }
    /// <summary>
    /// Uses the same two-pass grouping as the story split, keyed by section property instead and
    /// without areas.
    /// </summary>
    public class SAPResultsExtractMaterialListBySection : ResultsExtract
    {
        public SAPResultsExtractMaterialListBySection(List<string> sections, StructureAnalysisModel mb) : base(sections, mb)
        {
        }
        internal override object ExtractResults(ETABSv1.cSapModel sapModel, String message, String version)
        {
            DisplayTable ml = new DisplayTable(sapModel, "1");
            ml.SetSelectedItem("", IsCombo);
            SAPResultsSetMaterialListBySection ret = new SAPResultsSetMaterialListBySection("Material List by Section", message + "\n CaseName:" + version);

            // Collects distinct property texts case-sensitively; rows that lack the property
            // column are left out of every group.
            HashSet<String> sections = new HashSet<string>() { };
            foreach (TableRow r in ml.Rows)
            {
                String prop;
                if (r.TryGetValueWithKey(StringTable.Lookup(30086), out prop))
                    sections.Add(prop);
            }
            foreach (String sec in sections)
            {
                ret.Properties.Add(sec);
                List<SAPResultMaterialListByObject> results = new List<SAPResultMaterialListByObject>();
                foreach (TableRow r in ml.Rows)
                {
                    String prop;
                    if (r.TryGetValueWithKey(StringTable.Lookup(30086), out prop))
                    {
                        // Case-insensitive match, as in the story split. Empty property text never
                        // matches, so an empty property listed in Properties gets an empty result
                        // set.
                        if (!String.IsNullOrEmpty(prop) && String.Compare(sec, prop, true) == 0)
                        {
                            String objectType = "", length = "", weight = "", pieces = "", studs = "";
                            r.TryGetValueWithKey(StringTable.Lookup(30110), out objectType);
                            r.TryGetValueWithKey(StringTable.Lookup(30099), out length);
                            r.TryGetValueWithKey(StringTable.Lookup(30124), out weight);
                            r.TryGetValueWithKey(StringTable.Lookup(30117), out pieces);
                            r.TryGetValueWithKey(StringTable.Lookup(30136), out studs);
                            // Material and unit weight are empty, so UnitWeight is 0, and the
                            // section name fills Section.
                            results.Add(new SAPResultMaterialListByObject("", sec, objectType, "", weight, "", length, pieces, studs));
                        }
                    }
                }
                ret.MaterialListResults.Add(new SAPResultsSetMaterialListByObject(results, "Material List " + sec, message + "\n CaseName:" + version));
            }
            return ret;
        }
    }
    /// <summary>
    /// One material row with its numbers parsed and its text fields kept as given.
    /// </summary>
    public class SAPResultMaterialListByObject
    {
        public double Weight = 0, UnitWeight = 0, Length = 0;
        public int NumberPieces = 0, NumberStuds = 0;
        public string Story = "";
        public string Section = "";
        public string ObjectType = "";
        public string Material = "";

        /// <summary>
        /// Parsing uses the current culture, and any text TryParse rejects, including null or
        /// empty, leaves the field at 0. For example, weight "12.5" gives 12.5 where '.' is the
        /// decimal separator, while pieces "3.0" fails Int32 parsing and gives 0.
        /// </summary>
        public SAPResultMaterialListByObject(string story, string section, string objectType, string material, string weight, string unitWeight, string length, string numberPieces, string numberStuds)
        {
            Story = story;
            Section = section;
            ObjectType = objectType;
            Material = material;
            Double.TryParse(weight, out Weight);
            Double.TryParse(unitWeight, out UnitWeight);
            Double.TryParse(length, out Length);
            Int32.TryParse(numberPieces, out NumberPieces);
            Int32.TryParse(numberStuds, out NumberStuds);
        }
    }
    /// <summary>
    /// Wraps a list of material rows with a title and a text passed to the base as its second
    /// argument. The parameterless form leaves MaterialListResults null.
    /// </summary>
    public class SAPResultsSetMaterialListByObject: ResultSet
    {
        public List<SAPResultMaterialListByObject> MaterialListResults = null;
        public SAPResultsSetMaterialListByObject():
            base() { }

        public SAPResultsSetMaterialListByObject(List<SAPResultMaterialListByObject> materialResults, String result, String unit):
            base(result, unit)
        {
            MaterialListResults = materialResults;
        }
    }
    /// <summary>
    /// Filled by SAPResultsExtractMaterialListByStory; its lists start empty, so an empty table
    /// gives a set with no stories.
    /// </summary>
    public class SAPResultsSetMaterialListByStory : ResultSet
    {
        public List<String> BuildingStories = new List<string>();
        public List<double> StoryAreas = new List<double>();
        public List<SAPResultsSetMaterialListByObject> MaterialListResults = new List<SAPResultsSetMaterialListByObject>();

        public SAPResultsSetMaterialListByStory():
            base() { }
        public SAPResultsSetMaterialListByStory(String result, String unit):
            base(result, unit)
        {
        }
    }
    /// <summary>
    /// Properties and MaterialListResults start empty and grow in step, one pair per distinct
    /// section property.
    /// </summary>
    public class SAPResultsSetMaterialListBySection : ResultSet
    {
        public List<String> Properties = new List<string>();
        public List<SAPResultsSetMaterialListByObject> MaterialListResults = new List<SAPResultsSetMaterialListByObject>();

        public SAPResultsSetMaterialListBySection() :
            base() { }
        public SAPResultsSetMaterialListBySection(String result, String unit) :
            base(result, unit)
        {
        }
    }

}
