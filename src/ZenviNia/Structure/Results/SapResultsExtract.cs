/*
 * Reads storey force and storey moment rows from a display table in the ETABS model and groups
 * them into per-storey result sets for one load case or combination. Each Collect method looks up
 * that case or combination in the model registry by ResultCaseIndex and IsCombo, opens a
 * DisplayTable and selects the item. It then gathers the distinct values of one column and calls
 * the matching Extract method once per value. Each Extract call walks ObjectIds, matches rows to
 * storeys by name, turns each row into a Vector3d and tracks the longest and shortest vectors
 * across all storeys. hasCaseNames is set as a side effect of the Collect methods, so it only
 * means something after one of them has run.
 */
using System.Collections.Generic;
using System.Linq;

using Rhino;
using Rhino.Geometry;

using ZenviNia.Structure.StructLoads;

namespace ZenviNia.Structure.Results
{
    public class SAPResultsExtractStoreyForces : ResultsExtract
    {
        /// <summary>
        /// Set to true only by CollectStoreyForces, when its grouping column has at least one
        /// value; nothing in this class sets it back to false.
        /// </summary>
        internal bool hasCaseNames = false;
        public SAPResultsExtractStoreyForces(List<int> ids, int resultcase, bool combo, StructureAnalysisModel mb) : base(ids, resultcase, combo, mb)
        {
        }

        internal List<object> EmptyResultList()
        {
            return new List<object>();
        }

        internal override object ExtractResults(ETABSv1.cSapModel SapModel,string key, string unitKN)
        {
            return new object();
        }
        /// <summary>
        /// Returns one ResultSetStorey holding every storey in ObjectIds whose registry entry is
        /// not null, with one location list and one vector list per storey, in the same order.
        /// </summary>
        internal object ExtractStoreyForce(ETABSv1.cSapModel SapModel, DisplayTable rc, string loadCase, string units, string unitKN)
        {
            List<BuildingStory> stories = new List<BuildingStory>();
            List<List<string>> locations = new List<List<string>>();
            List<List<Vector3d>> forceMoments = new List<List<Vector3d>>();
            // The minimum uses IsValid to tell whether any earlier storey has set it yet.
            Vector3d maxVal = Vector3d.Unset, minVal = Vector3d.Unset;
            string loadName = "";
            string caseName = "";
            for (int i = 0; i < ObjectIds.Count; i++)
            {
                // If the registry entry is null, a message is printed and the storey is skipped
                // before anything is added, so stories, locations and forceMoments stay aligned.
                BuildingStory bs = Model.ModelRegistry.Levels[ObjectIds[i]];
                if (bs != null)
                    stories.Add(bs);
                else
                {
                    ggBasic.printMessage(StringTable.Lookup(31901) + rc.TableKey + StringTable.Lookup(31896) + i.ToString());
                    continue;
                }
                bool add = false;
                string name = "";
                string caseType = "";
                List<string> storylocation = new List<string>();
                List<Vector3d> storyForce = new List<Vector3d>();
                foreach (TableRow ef in rc.Rows)
                {
                    string story;
                    // Rows without the storey column are ignored.
                    if (ef.TryGetValueWithKey(StringTable.Lookup(31950), out story))
                    {
                        if (string.Compare(story, bs.Name, true) != 0)
                            continue;
                        // && binds tighter than ||, so an empty loadCase accepts every row for the
                        // storey, while a non-empty one needs a case-type cell that matches it
                        // ignoring case.
                        if (string.IsNullOrEmpty(loadCase) || ef.TryGetValueWithKey(StringTable.Lookup(31939), out caseType) && string.Compare(caseType, loadCase, true) == 0)
                        {
                            add = true;
                            string v1 = "", v2 = "", v3 = "", loc = "";
                            // Name and case type are read only when filtering, so with an empty
                            // loadCase the result carries empty load and case names.
                            if (!string.IsNullOrEmpty(loadCase))
                            {
                                ef.TryGetValueWithKey(StringTable.Lookup(31960), out name);
                                ef.TryGetValueWithKey(StringTable.Lookup(31939), out caseType);
                                loadName = name;
                                caseName = caseType;
                            }
                            ef.TryGetValueWithKey(StringTable.Lookup(31983), out loc);
                            ef.TryGetValueWithKey(StringTable.Lookup(31974), out v1);
                            ef.TryGetValueWithKey(StringTable.Lookup(31989), out v2);
                            ef.TryGetValueWithKey(StringTable.Lookup(32173), out v3);
                            storylocation.Add(loc);
                            // Columns are reordered so that v2 becomes X, v3 becomes Y and v1
                            // becomes Z. double.Parse uses the current culture and throws if a
                            // cell is not a number.
                            storyForce.Add(new Vector3d(double.Parse(v2), double.Parse(v3), double.Parse(v1))); //XYZ Order
                        }
                    }
                }
                // A storey with no matching rows gets empty lists, so locations and forceMoments
                // stay in step with stories.
                locations.Add(storylocation);
                forceMoments.Add(storyForce);
                // Skipping here matters because Max and Min throw on an empty sequence, and a
                // storey with no matching rows has an empty storyForce.
                if (!add)
                    continue;
                // For example, lengths 3, 5, 5 give max 5, and First returns the first vector of
                // length 5, so ties keep the earliest row. Because max is one of the lengths,
                // First always finds a match.
                double max = (double)storyForce.Max(X=> X.Length); 
                if (max > maxVal.Length)
                    maxVal =  storyForce.First(X => X.Length == max);
                // On the first storey with rows, minVal is still Unset and takes this storey's
                // shortest vector directly; later storeys replace it only if they are strictly
                // shorter.
                double min = (double)storyForce.Min(X => X.Length);
                if(minVal.IsValid)
                { 
                    if (min < minVal.Length)
                        minVal = storyForce.First(X => X.Length == min);
                }
                else
                    minVal = storyForce.First(X => X.Length == min);
            }
            // The force set passes units unchanged, while the moment set appends unitKN.
            return new ResultSetStorey(stories.ConvertAll(X=>X.ID), rc.ActiveName, StringTable.Lookup(32250), units, caseName, loadName, locations, forceMoments,maxVal,minVal);
        }


        /// <summary>
        /// Returns null if the selected case or combination is missing from the registry. Otherwise
        /// it returns a list that can be empty if an Extract call returns null.
        /// </summary>
        internal List<object> CollectStoreyForces(ETABSv1.cSapModel SapModel, string units, string unitKN)
        {
            List<object> results = new List<object>();
            StructLoadAggregate alc = null;
            DisplayTable rc = new DisplayTable(SapModel, StringTable.Lookup(32411));
            if (IsCombo)
                alc = Model.ModelRegistry.LoadCombinations[ResultCaseIndex];
            else
                alc = Model.ModelRegistry.LoadCases[ResultCaseIndex];
            if (alc == null)
                return null;
            // Rows are read only after the table is pointed at the chosen case or combination.
            rc.SetSelectedItem(alc.Name, IsCombo);
            HashSet<string> rcNames = new HashSet<string>();
            string val = "";

            // The HashSet keeps each grouping value once, so each distinct value yields one result
            // set.
            foreach (TableRow ef in rc.Rows)
                if (ef.TryGetValueWithKey(StringTable.Lookup(32454), out val))
                    rcNames.Add(val);
            // For example, values "A" and "B" give two ExtractStoreyForce calls; no values gives
            // one call with an empty filter that takes every row per storey.
            if (rcNames.Count > 0)
            {
                hasCaseNames = true;
                foreach (string nm in rcNames)
                {
                    object o = ExtractStoreyForce(SapModel, rc, nm, units, unitKN);
                    if (o != null)
                        results.Add(o);
                }
            }
            else
            {
                object o = ExtractStoreyForce(SapModel, rc, "", units, unitKN);
                if (o != null)
                    results.Add(o);
            }
            return results;
        }
    }
    /// <summary>
    /// Counterpart of the force extractor for storey moments, driven by CollectStoreyMoments.
    /// </summary>
    public class SAPResultsExtractStoreyMoments : ResultsExtract
    {
        /// <summary>
        /// Set by CollectStoreyMoments to whether its grouping column had any values; unlike the
        /// force class, it can be set back to false.
        /// </summary>
        internal bool hasCaseNames = false;
        public SAPResultsExtractStoreyMoments(List<int> ids, int resultcase, bool combo, StructureAnalysisModel mb) : base(ids, resultcase, combo, mb)
        {
        }

        internal List<object> EmptyResultList()
        {
            return new List<object>();
        }

        internal override object ExtractResults(ETABSv1.cSapModel SapModel, string key, string unitKN)
        {
            return new object();
        }
        /// <summary>
        /// Same per-storey collection as the force version. Here the row filter also compares
        /// loadCase with the row's case type.
        /// </summary>
        internal object ExtractStoreyMoment(ETABSv1.cSapModel SapModel, DisplayTable rc, string loadCase, string units, string unitKN)
        {
            List<BuildingStory> stories = new List<BuildingStory>();
            List<List<string>> locations = new List<List<string>>();
            List<List<Vector3d>> forceMoments = new List<List<Vector3d>>();
            Vector3d maxVal = Vector3d.Unset, minVal = Vector3d.Unset;
            string val = "", loadName = "", caseName = "";
            for (int i = 0; i < ObjectIds.Count; i++)
            {
                BuildingStory bs = Model.ModelRegistry.Levels[ObjectIds[i]];
                if (bs != null)
                    stories.Add(bs);
                else
                {
                    ggBasic.printMessage(StringTable.Lookup(31944) + rc.TableKey + StringTable.Lookup(32755) + i.ToString());
                    continue;
                }
                bool add = false;
                string name = "", caseType = "";
                List<string> storylocation = new List<string>();
                List<Vector3d> storyForce = new List<Vector3d>();
                foreach (TableRow ef in rc.Rows)
                {
                    string v1 = "", v2 = "", v3 = "", loc = "";
                    // Both the storey and the case type must be present. The storey name is
                    // compared ignoring case, but the case type uses ==, which is ordinal and
                    // case-sensitive. An empty loadCase here matches only rows whose case type is
                    // also empty, not every row.
                    if (ef.TryGetValueWithKey(StringTable.Lookup(28735), out val) &&  string.Compare(val, bs.Name, true) == 0 && ef.TryGetValueWithKey(StringTable.Lookup(21375), out caseType) && loadCase == caseType)
                    {
                        add = true;
                        ef.TryGetValueWithKey(StringTable.Lookup(28748), out name);
                        ef.TryGetValueWithKey(StringTable.Lookup(21375), out caseType);
                        ef.TryGetValueWithKey(StringTable.Lookup(21415), out loc);
                        ef.TryGetValueWithKey(StringTable.Lookup(21438), out v1);
                        ef.TryGetValueWithKey(StringTable.Lookup(21441), out v2);
                        ef.TryGetValueWithKey(StringTable.Lookup(21470), out v3);
                        loadName = name;
                        caseName = caseType;
                        storylocation.Add(loc);
                        // Same XYZ reordering and parsing rules as in the force version.
                        storyForce.Add(new Vector3d(double.Parse(v2), double.Parse(v3), double.Parse(v1))); //XYZ Order
                    }
                }
                locations.Add(storylocation);
                forceMoments.Add(storyForce);
                // Storeys without matching rows keep empty lists and are left out of the max and
                // min search.
                if (!add)
                    continue;
                double max = (double)storyForce.Max(X => X.Length);
                if (max > maxVal.Length)
                    maxVal = storyForce.First(X => X.Length == max);
                double min = (double)storyForce.Min(X => X.Length);
                if (minVal.IsValid)
                {
                    if (min < minVal.Length)
                        minVal = storyForce.First(X => X.Length == min);
                }
                else
                    minVal = storyForce.First(X => X.Length == min);
            }
            // The unit label is units followed directly by unitKN.
            return new ResultSetStorey(stories.ConvertAll(X => X.ID), rc.ActiveName, StringTable.Lookup(21467), units + unitKN, caseName, loadName, locations, forceMoments, maxVal, minVal);
        }

        /// <summary>
        /// Unlike the force version, there is no fallback call. If the grouping column has no
        /// values, the result is an empty list, not null. A null return still means the case or
        /// combination is missing from the registry.
        /// </summary>
        internal List<object> CollectStoreyMoments(ETABSv1.cSapModel SapModel, string units, string unitKN)
        {
            List<object> results = new List<object>();

            StructLoadAggregate alc = null;
            DisplayTable rc = new DisplayTable(SapModel, StringTable.Lookup(21499));
            if (IsCombo)
                alc = Model.ModelRegistry.LoadCombinations[ResultCaseIndex];
            else
                alc = Model.ModelRegistry.LoadCases[ResultCaseIndex];
            if (alc == null)
                return null;
            rc.SetSelectedItem(alc.Name, IsCombo);
            HashSet<string> locNames = new HashSet<string>();
            foreach (TableRow ef in rc.Rows)
            {
                string loc;
                if(ef.TryGetValueWithKey(StringTable.Lookup(21518), out loc))
                    locNames.Add(loc);
            }
            // Assigned on every call, so it reflects only the most recent collection.
            hasCaseNames = (locNames.Count > 0);
            foreach (string nm in locNames)
            {
                object o = ExtractStoreyMoment(SapModel, rc, nm, units, unitKN);
                if (o != null)
                    results.Add(o);
            }
            return results;
        }
    }
    /// <summary>
    /// Declares only a parameterless constructor that forwards to the base constructor; it has no
    /// members of its own.
    /// </summary>
    public abstract class SAPResultsExtractStoryAccelerations : ResultsExtract
    {
        public SAPResultsExtractStoryAccelerations() : base()
        { }
    }
}
