/*
 * Reads joint reaction moments for a list of nodes from an ETABS model for one load case or
 * combination, returning one moment vector per node with the longest and shortest of them. The
 * output selection is cleared and set to the single requested item before any JointReact call. One
 * loop finds the first node with a result and seeds both extremes with it. The next loop continues
 * from that position and compares the rest by length, adding each id only alongside its vector.
 */
using System;
using System.Collections.Generic;
using ETABSv1;
using ZenviNia;
using ZenviNia.Structure.SAP;
using ZenviNia.Structure.StructLoads;
using ZenviNia.Structure;
using Rhino.Geometry;

namespace ZenviNia.Structure.Results
{
    public class ResultsExtractNodeReactionM : ResultsExtract
    {
        public ResultsExtractNodeReactionM(List<int> ids, int resultcase, bool combo, StructureAnalysisModel mb)
            : base(ids, resultcase, combo, mb)
        { }

        /// <summary>
        /// This extracts a collection of objects including result Vector3d values 
        /// </summary>
        /// <returns></returns>
        internal List<object> getResults()
        {
            List<object> reactions = new List<object>();
            return reactions;
        }

        /// <summary>
        /// Extracts the joint reaction moments of the nodes together with the largest and smallest reaction.
        /// </summary>
        /// <param name="model">an ETABS model</param>
        /// <returns>ResultSetNode</returns>
        internal override object ExtractResults(ETABSv1.cSapModel model, string forceUnit, string lengthUnit)
        {
            // Clearing first stops any item selected by an earlier call from contributing rows.
            int ret = model.Results.Setup.DeselectAllCasesAndCombosForOutput();

            StructLoadAggregate sCase = null;
            // The same ResultCaseIndex picks from LoadCombinations or LoadCases depending on
            // IsCombo, so one number names a different item in each.
            if (IsCombo)
                sCase = Model.ModelRegistry.LoadCombinations[ResultCaseIndex];
            else
                sCase = Model.ModelRegistry.LoadCases[ResultCaseIndex];
            // The table lookup and the null check are done once, then the selection call is
            // branched by IsCombo; the behaviour matches the force extractor.
            if (sCase == null)
                return null;
            if (IsCombo)
                ret = model.Results.Setup.SetComboSelectedForOutput(sCase.Name, true);
            else
                ret = model.Results.Setup.SetCaseSelectedForOutput(sCase.Name, true);
            // A nonzero code from either selection call ends the extraction with null after a
            // message naming the item.
            if (ret != 0)
            {
                ggBasic.printMessage((IsCombo ? GlobalStrings.Error_could_not_select_combo : GlobalStrings.Error_could_not_select_case) + sCase.Name);
                return null;
            }

            // Single-entry arrays passed by ref are refilled by each JointReact call; the force
            // arrays are filled too but not read here.
            int NumberResults = 1;
            string[] Obj = new string[1], Elm = new string[1], LoadCase = new string[1], StepType = new string[1];
            double[] StepNum = new double[1], F1 = new double[1], F2 = new double[1], F3 = new double[1]; ;
            double[] M1 = new double[1], M2 = new double[1], M3 = new double[1];

            List<int> goodIds = new List<int>();
            List<Vector3d> maj = new List<Vector3d>();

            Vector3d axisMax = new Vector3d(); Vector3d axisMin = new Vector3d();
            bool hadPoint = false;
            int idx = 0;
            //search until a point is found
            while ((idx < ObjectIds.Count) && (!hadPoint))
            {
                StructNode nd = Model.ModelRegistry.Nodes[ObjectIds[idx]];
                ret = model.Results.JointReact(nd.Name, eItemTypeElm.ObjectElm, ref NumberResults,
                    ref Obj, ref Elm, ref LoadCase, ref StepType, ref StepNum, ref F1, ref F2, ref F3, ref M1, ref M2, ref M3);
                if (ret == 0)
                {
                    if (NumberResults > 0)
                    {
                        // Only row zero is used, even if NumberResults reports more rows.
                        Vector3d vp = new Vector3d((double)M1.GetValue(0), (double)M2.GetValue(0), (double)M3.GetValue(0));
                        axisMax = vp; axisMin = vp;//setup
                        goodIds.Add(ObjectIds[idx]);
                        maj.Add(vp);
                        //found a non null point, use it to seed the max and min 
                        hadPoint = true;
                    }
                }
                else
                    ggBasic.printMessage(GlobalStrings.Error_in_call_to_JointReact_for_node + nd.Name);

                idx++;
            }
            // Starts at the id after the seed. With moment lengths 2, 6, 1 the seed sets both
            // extremes to 2, then 6 replaces axisMax and 1 replaces axisMin; an equal length
            // leaves an extreme unchanged.
            while (idx < ObjectIds.Count)
            {
                StructNode nd = Model.ModelRegistry.Nodes[ObjectIds[idx]];
                ret = model.Results.JointReact(nd.Name, eItemTypeElm.ObjectElm, ref NumberResults,
                    ref Obj, ref Elm, ref LoadCase, ref StepType, ref StepNum, ref F1, ref F2, ref F3, ref M1, ref M2, ref M3);
                // A nonzero return here drops the node without a message.
                if (ret == 0)
                {
                    if (NumberResults > 0)
                    {
                        Vector3d vp = new Vector3d((double)M1.GetValue(0), (double)M2.GetValue(0), (double)M3.GetValue(0));
                        if (vp.Length > axisMax.Length)
                            axisMax = vp;
                        if (vp.Length < axisMin.Length)
                            axisMin = vp;
                        goodIds.Add(ObjectIds[idx]);
                        maj.Add(vp);
                    }
                }
                idx++;
            }
            // With no node returning a row, goodIds and maj are empty and axisMax and axisMin are
            // both the zero vector.
            ResultSetNode jrs = new ResultSetNode(goodIds, sCase.Name, "M", " ",
                maj, axisMax, axisMin);
            return jrs;
        }  //extractResult
    } //end class
}//end namespace
