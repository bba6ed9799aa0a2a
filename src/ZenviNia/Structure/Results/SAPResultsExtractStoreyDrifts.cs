/*
 * Reads storey drift results from the model's Results API and regroups them by step and by
 * requested storey. ReadStoreyDrifts selects the cases for output, calls StoryDrifts, and turns
 * each returned row into a ResultStoreyDrift whose drift goes into X or Y according to its
 * direction label. ExtractStoreyResults calls it and builds one ResultSetStorey for each distinct
 * step number. Each set holds the storey names and drift vectors of every requested storey id,
 * with the largest and smallest drift across them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZenviNia.Structure.SAP;
using Rhino.Geometry;
using ETABSv1;

namespace ZenviNia.Structure.Results
{
    public class SAPResultsExtractStoreyDrifts : ResultsExtract
    {
        internal bool HasMissingStoreys = false;
        public SAPResultsExtractStoreyDrifts(List<int> ids, int resultcase, bool combo, StructureAnalysisModel mb) : base(ids, resultcase, combo, mb) { }
        internal List<ResultStoreyDrift> ReadStoreyDrifts(cSapModel model)
        {
            string name = "";
            // SelectCasesForOutput fills name through ref; that name is stored as the case name on
            // every drift read below.
            SelectCasesForOutput(model, ref name);
            int num = 0;
            // These empty arrays are replaced by StoryDrifts through ref, and num gives how many
            // rows they hold.
            string[] names = new string[0], loadCases = new string[0], stepTypes = new string[0];
            double[] stepNums = new double[0];
            string[] direction = new string[0];
            double[] avgDrifts = new double[0];
            string[] labels = new string[0];
            double[] x = new double[0], y = new double[0], z = new double[0];
            model.Results.StoryDrifts(ref num, ref names, ref loadCases, ref stepTypes, ref stepNums, ref direction, ref avgDrifts, ref labels, ref x, ref y, ref z);
            List<ResultStoreyDrift> drift = new List<ResultStoreyDrift>();
            for (int j = 0; j < num; j++)
            {
                // Each row carries one direction, so its average drift fills only the matching X
                // or Y slot and the other stays 0.
                double xd = direction[j] == StringTable.Lookup(31879) ? avgDrifts[j] : 0;
                double yd = direction[j] == StringTable.Lookup(21239) ? avgDrifts[j] : 0;
                // The storey name is mapped to its level ID, and the step number is truncated to
                // int for grouping later.
                drift.Add(new ResultStoreyDrift(Model.ModelRegistry.Levels.getByName(names[j]).ID, name, xd, yd, 0, (int)stepNums[j], stepTypes[j], labels[j]));
            }
            // When more rows come back than there are levels, HasMissingStoreys is set for callers
            // to inspect after the read.
            if (num > Model.ModelRegistry.Levels.Count)
                HasMissingStoreys = true;
            return drift;
        }
        internal override object ExtractResults(cSapModel model, string file, string path)
        {
            return new object();
        }
        internal List<object> ExtractStoreyResults(cSapModel model, string file, string path)
        {
            List<object> result = new List<object>();
            List<ResultStoreyDrift> list = ReadStoreyDrifts(model);
            // With no drift rows a message is printed and an empty list is returned, so no result
            // sets are built.
            if (list.Count == 0)
            {
                ggBasic.printMessage(StringTable.Lookup(21264));
                return result;
            }
            // One result set is built per distinct step, in the order the steps first appear in
            // the rows.
            foreach (int ResultCase in list.Select(x => x.mStep).Distinct().ToList())
            {
                String path1 = "";
                List<int> picking = new List<int>();
                List<List<string>> stories = new List<List<string>>();
                List<List<Vector3d>> results = new List<List<Vector3d>>();
                Vector3d largestoutput = Vector3d.Unset;
                Vector3d smallestoutput = Vector3d.Unset;
                for (int i = 0; i < ObjectIds.Count; i++)
                {
                    // A missing storey is reported and skipped before its lists are added, keeping
                    // picking, stories and results index-aligned.
                    BuildingStory story = Model.ModelRegistry.Levels[ObjectIds[i]];
                    if (story != null)
                        picking.Add(story.ID);
                    else
                    {
                        ggBasic.printMessage(StringTable.Lookup(21364) + i.ToString());
                        continue;
                    }
                    // Rows are matched on both the current step and the requested storey id, so
                    // each list holds only that storey's drifts for this step.
                    List<string> storys = list.Where(x => x.mStep == ResultCase && x.mID == ObjectIds[i]).Select(y => y.mStoreyName).ToList();
                    List<Vector3d> result1 = list.Where(x => x.mStep == ResultCase && x.mID == ObjectIds[i]).Select(y => y.mDrift).ToList();
                    stories.Add(storys);
                    results.Add(result1);
                    if (result1.Count > 0)
                    {
                        double maxoutput = result1.Max(m => m.Length);
                        if (maxoutput > largestoutput.Length)
                            largestoutput = result1.First(m => m.Length == maxoutput);
                        double minoutput = result1.Min(m => m.Length);
                        // The smallest drift is seeded by the first storey with any rows and then
                        // only lowered, giving the minimum across all storeys in this step.
                        if (smallestoutput.IsValid)
                        { if (minoutput < smallestoutput.Length)
                                smallestoutput = result1.First(m => m.Length == minoutput); }
                        else
                            smallestoutput = result1.First(m => m.Length == minoutput);
                    }
                }
                // The step number becomes the set's label text.
                Object obj = new ResultSetStorey(picking, GetCaseName(), StringTable.Lookup(21679), path, ResultCase.ToString(), path1, stories, results, largestoutput, smallestoutput);
                if (obj != null)
                    result.Add(obj);
            }
            return result;
        }
    }
}
