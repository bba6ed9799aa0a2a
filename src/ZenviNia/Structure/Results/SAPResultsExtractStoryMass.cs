/*
 * Builds per-storey vector results from a display table whose key is a looked-up string. For each
 * id, the storey comes from the registry's Levels. Every table row whose storey column exactly
 * matches that storey's name is parsed into a Vector3d and given a fixed label. Across all
 * storeys, the longest and shortest vectors are tracked as max and min. Storey ids, labels,
 * vectors and extremes go into a ResultSetStorey.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZenviNia.Structure;
using ETABSv1;
using Rhino.Geometry;

namespace ZenviNia.Structure.Results
{
    public class SAPResultsExtractStoryMass : ResultsExtract
    {
        internal bool ReportAllStories;
        public SAPResultsExtractStoryMass(List<int> ids, StructureAnalysisModel mb) : base(ids, mb) { }
        /// <summary>
        /// This returns a new empty list on each call.
        /// </summary>
        internal List<object> CreateEmptyObjects()
        {
            return new List<object>();
        }
        internal override object ExtractResults(cSapModel db, string casecombo, string eleKey)
        {
            DisplayTable table = new DisplayTable(db, StringTable.Lookup(1950));
            table.SetSelectedItem("", IsCombo);
            List<BuildingStory> stories = new List<BuildingStory>();
            List<List<string>> csLabel = new List<List<string>>();
            List<List<Vector3d>> md = new List<List<Vector3d>>();
            Vector3d max = Vector3d.Unset, min = Vector3d.Unset;
            for (int i = 0; i < ObjectIds.Count; i++)
            {
                BuildingStory bs = Model.ModelRegistry.Levels[ObjectIds[i]];
                // A storey that is not found is reported with its loop position i, not its id, and
                // is skipped. It then has no entry in stories, csLabel or md, which keeps those
                // lists aligned.
                if (bs == null)
                {
                    ggBasic.printMessage(StringTable.Lookup(1960) + table.TableKey + StringTable.Lookup(2005) + i.ToString());
                    continue;
                }
                stories.Add(bs);
                List<string> csl = new List<string>();
                List<Vector3d> mds = new List<Vector3d>();
                foreach (TableRow rt in table.Rows)
                {
                    string str;
                    // The comparison is case-sensitive, and rows without the storey column are
                    // skipped, so names must match exactly.
                    if (!rt.TryGetValueWithKey(StringTable.Lookup(30784), out str) || string.Compare(str, bs.Name, false) != 0)
                        continue;
                    string vxStr, vyStr, vzStr;
                    rt.TryGetValueWithKey(StringTable.Lookup(21235), out vxStr);
                    rt.TryGetValueWithKey(StringTable.Lookup(21232), out vyStr);
                    rt.TryGetValueWithKey(StringTable.Lookup(21485), out vzStr);
                    csl.Add(StringTable.Lookup(29313));
                    // Double.Parse uses the current culture and throws if a column value is
                    // missing or not numeric.
                    mds.Add(new Vector3d(Double.Parse(vxStr), Double.Parse(vyStr), Double.Parse(vzStr)));
                    // The max and min steps compare the storey's vectors so far with the running
                    // extremes.
                    double maxMrXM = mds.Max(o => o.Length);
                    if (!max.IsValid || maxMrXM > max.Length)
                        max = mds.First(o => o.Length == maxMrXM);
                    // Example: if storey A yields vectors of length 3 and 5 and storey B one of
                    // length 4, max ends at the length-5 vector and min at the length-3 vector.
                    double minMrXM = mds.Min(o => o.Length);
                    if (min.IsValid)
                    {
                        if (minMrXM < min.Length)
                            min = mds.First(o => o.Length == minMrXM);
                    }
                    else
                        min = mds.First(o => o.Length == minMrXM);
                }
                csLabel.Add(csl);
                md.Add(mds);
            }
            // Column 1 of the table supplies the unit text; csLabel and md have one entry per
            // storey, with one label and vector per matched row.
            return new ResultSetStorey(stories.ConvertAll(x => x.ID), StringTable.Lookup(21482), StringTable.Lookup(21530), table.mAllFields[1].Units, StringTable.Lookup(21550), StringTable.Lookup(21550), csLabel, md, max, min);
        }
        /// <summary>
        /// This returns null for any input.
        /// </summary>
        internal List<object>  ExtractStoryMassObjects(cSapModel db, string casecombo, string eleKey)
        {
            return null;
        }
    }
}
