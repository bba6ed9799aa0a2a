/*
 * Reads shell results of areas from the analysis program's API into the program's result objects.
 * ExtractStrains selects the case, asks AreaStrainShell for each area, finds each corner node's
 * row by point name and builds one result set per wanted column, with maximum and minimum over all
 * corners. AreaStressShell.extractStress selects one load case by name, reads the stresses of one
 * area and copies each returned array into a list. Extract2dResults wraps the single result of
 * ExtractResults so that every extractor can be read as a list.
 */
using ETABSv1;
using ZenviNia;
using ZenviNia.Structure.SAP;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ZenviNia.Structure.Results
{
    public abstract class ResultsExtract2d : ResultsExtract
    {
        /// <summary>
        /// ExtractStrains reads AbsoluteValues from these options, so they must be set before that
        /// call; the parameterless constructor does not set them.
        /// </summary>
        internal Results2DOption mOptions;

        public ResultsExtract2d() : base() { }
        public ResultsExtract2d(List<int> elements, int resultcase, Results2DOption opt, bool combo, StructureAnalysisModel mb) : base(elements, resultcase, combo, mb)
        {

            this.mOptions = opt; 
        }
        /// <summary>
        /// The results of ExtractResults as one entry; an extractor giving several overrides it.
        /// </summary>
        internal virtual List<object> Extract2dResults(cSapModel model, string forceUnit, string lengthUnit) => new List<object>() { ExtractResults(model, forceUnit, lengthUnit) };

        /// <summary>
        /// Shell strains (AreaStrainShell) of the case at each area's corner nodes: one
        /// ResultSet2dElements per wanted column, named as given, without unit. Columns index the
        /// arrays in the order of the call: E11, E22, G12, EMax, EMin, EAngle, EVM at the top
        /// face (0-6), the same at the bottom (7-13), the averages G13, G23, GMax, GAngle (14-17).
        /// A corner takes its node's first row (the first step, or an envelope's maximum); areas
        /// without rows are left out. Nothing when the case cannot be selected.
        /// </summary>
        internal List<object> ExtractStrains(cSapModel model, string[] names, int[] columns, bool[] wanted)
        {
            List<object> sets = new List<object>();
            string caseName = "";
            if (!SelectCasesForOutput(model, ref caseName))
                return sets;
            // pick holds the indexes of the wanted columns, e.g. columns of length 3 with wanted
            // {true, false, true} gives pick {0, 2}, so two value lists and two result sets are
            // made.
            List<int> ids = new List<int>(), pick = Enumerable.Range(0, columns.Length).Where(c => wanted[c]).ToList();
            List<List<int>> nodes = new List<List<int>>();
            // values[k][a][c] is the value of picked column k for the a-th kept area at its c-th
            // matched corner.
            List<List<List<double>>> values = pick.ConvertAll(c => new List<List<double>>());
            int n = 0;
            // The one-element arrays are only placeholders; the API call replaces them through ref
            // with arrays of n entries.
            string[] obj = new string[1], elm = new string[1], pointElm = new string[1], loadCase = new string[1], stepType = new string[1];
            double[] stepNum = new double[1];
            // The 18 slots are filled in the order of the ref arguments below, which is the order
            // that columns indexes.
            double[][] e = new double[18][];
            foreach (int id in ObjectIds)
            {
                SAPArea area = Model.ModelRegistry.Areas[id];
                // A nonzero return or zero rows skips the area with a message before anything is
                // added, so ids, nodes and each values list stay the same length and in step.
                if (model.Results.AreaStrainShell(area.Name, eItemTypeElm.ObjectElm, ref n, ref obj, ref elm, ref pointElm, ref loadCase, ref stepType, ref stepNum,
                    ref e[0], ref e[1], ref e[2], ref e[3], ref e[4], ref e[5], ref e[6], ref e[7], ref e[8], ref e[9], ref e[10], ref e[11], ref e[12], ref e[13],
                    ref e[14], ref e[15], ref e[16], ref e[17]) != 0 || n == 0)
                {
                    ggBasic.printMessage(GlobalStrings.Error_Could_not_get_results_for + area.Name);
                    continue;
                }
                List<int> corners = new List<int>(), rows = new List<int>();
                foreach (int nd in area.mNodes)
                {
                    // The search covers only the first n rows and returns the first match, so a
                    // node with several rows gets its first one; a node not found is left out,
                    // keeping corners and rows paired.
                    int r = Array.IndexOf(pointElm, Model.ModelRegistry.Nodes[nd]?.Name, 0, n);
                    if (r >= 0) { corners.Add(nd); rows.Add(r); }
                }
                // An area with rows but no matched corner is still added, with empty corner and
                // value lists.
                ids.Add(id);
                nodes.Add(corners);
                for (int k = 0; k < pick.Count; k++)
                {
                    double[] col = e[columns[pick[k]]];
                    // With AbsoluteValues each value becomes its magnitude before the extremes are
                    // taken, e.g. corners -3 and 2 give maximum 3 and minimum 2.
                    values[k].Add(rows.ConvertAll(r => mOptions.AbsoluteValues ? Math.Abs(col[r]) : col[r]));
                }
            }
            for (int k = 0; k < pick.Count; k++)
            {
                // Extremes run over all areas together; with no values at all both maximum and
                // minimum are 0.
                List<double> all = values[k].SelectMany(v => v).ToList();
                // Every set shares the same ids and nodes lists; only the values and the name
                // differ.
                sets.Add(new ResultSet2dElements(ids, caseName, names[pick[k]], "", nodes, values[k], all.Count > 0 ? all.Max() : 0, all.Count > 0 ? all.Min() : 0));
            }
            return sets;
        }


        /// <summary>
        /// shell stress results of an area for one load case
        /// </summary>
        internal class AreaStressShell
        {
            internal SAPLoadCase lcase;
            internal List<double> S11Top, S22Top, S12Top, S11Bot, S22Bot, S12Bot, SMaxTop, SMinTop, SMaxBot, SMinBot, SAngleTop, SAngleBot, SVMTop, SVMBot, S13Avg, S23Avg, SMaxAvg, SAngleAvg;

            internal AreaStressShell(SAPLoadCase a, List<double> b, List<double> c, List<double> d, List<double> e, List<double> f, List<double> g, List<double> h, List<double> i, List<double> j, List<double> k, List<double> l, List<double> m, List<double> n, List<double> o, List<double> p, List<double> q, List<double> r)
            {
                lcase = a;
                S11Top = b;
                S22Top = c;
                S12Top = d;
                S11Bot = e;
                S22Bot = f;
                S12Bot = g;
                SMaxTop = h;
                SMinTop = i;
                SMaxBot = j;
                SMinBot = k;
                SAngleTop = l;
                SAngleBot = m;
                SVMTop = n;
                SVMBot = o;
                S13Avg = p;
                S23Avg = q;
                SMaxAvg = r;
            }

            internal static AreaStressShell extractStress(cSapModel model, StructureAnalysisModel mModel, SAPArea grp, int ind)
            {
                // Deselecting first leaves the one case selected below as the only output; this
                // return value is overwritten and not checked.
                int ret = model.Results.Setup.DeselectAllCasesAndCombosForOutput();
                SAPLoadCase lc;

                // ind indexes the load case registry; a missing case gives null before the API is
                // touched.
                lc = mModel.ModelRegistry.LoadCases[ind];
                if (lc == null)
                    return null;

                // Cases are chosen by name, so lc.Name must match a case name in the analysis
                // model.
                ret = model.Results.Setup.SetCaseSelectedForOutput(lc.Name, true);

                if (ret != 0)
                {
                    ggBasic.printMessage("error on setting case selected for output: " + lc.Name);
                    return null;
                }
                int NumberResults = 1;
                string[] Obj = new string[1];
                string[] Elm = new string[1];
                string[] PointElm = new string[1];
                string[] loadCase = new string[1];
                string[] StepType = new string[1];
                double[] StepNum = new double[1];
                double[] S11Top = new double[1];
                double[] S22Top = new double[1];
                double[] S12Top = new double[1];
                double[] S11Bot = new double[1];
                double[] S22Bot = new double[1];
                double[] S12Bot = new double[1];
                double[] SMaxTop = new double[1];
                double[] SMinTop = new double[1];
                double[] SMaxBot = new double[1];
                double[] SMinBot = new double[1];
                double[] SAngleTop = new double[1];
                double[] SAngleBot = new double[1];
                double[] SVMTop = new double[1];
                double[] SVMBot = new double[1];
                double[] S13Avg = new double[1];
                double[] S23Avg = new double[1];
                double[] SMaxAvg = new double[1];
                double[] SAngleAvg = new double[1];

                // The API orders the arrays by face (S11, S22, S12, SMax, SMin, SAngle, SVM at the
                // top, the same at the bottom, then the averages), which differs from the
                // constructor's order, so the mapping at the return must follow names, not
                // positions.
                ret = model.Results.AreaStressShell(grp.Name, ETABSv1.eItemTypeElm.Element, ref NumberResults, ref Obj, ref Elm, ref PointElm, ref loadCase, ref StepType, ref StepNum, ref S11Top, ref S22Top, ref S12Top, ref SMaxTop, ref SMinTop, ref SAngleTop, ref SVMTop,
                   ref S11Bot, ref S22Bot, ref S12Bot, ref SMaxBot, ref SMinBot, ref SAngleBot, ref SVMBot, ref S13Avg, ref S23Avg, ref SMaxAvg, ref SAngleAvg);

                // Each returned array is copied into a new list; a nonzero return gives null, like
                // a failed case selection.
                if (ret == 0)
                    return new AreaStressShell(lc, new List<double>(S11Top), new List<double>(S22Top), new List<double>(S12Top), new List<double>(S11Bot), new List<double>(S22Bot), new List<double>(S12Bot), new List<double>(SMaxTop), new List<double>(SMinTop), new List<double>(SMaxBot), new List<double>(SMinBot), new List<double>(SAngleTop), new List<double>(SAngleBot), new List<double>(SVMTop), new List<double>(SVMBot), new List<double>(S13Avg), new List<double>(S23Avg), new List<double>(SMaxAvg));

                return null;
            }
        }
    }
}
