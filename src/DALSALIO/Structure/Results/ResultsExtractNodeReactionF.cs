/*
 * Reads joint reaction forces for a list of nodes from an ETABS model for one load case or
 * combination, returning one force vector per node plus the longest and shortest of them.
 * ExtractResults first clears the output selection and then selects only the requested item, so
 * every JointReact call returns rows for that item alone. A first loop walks the ids until one
 * node yields a result and uses it to seed both extremes. A second loop carries on from there and
 * updates them by vector length, keeping ids and vectors in step.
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
    public class ResultsExtractNodeReactionF : ResultsExtract
    {
        public ResultsExtractNodeReactionF(List<int> ids, int resultcase, bool combo, StructureAnalysisModel mb)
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
        /// Extracts the joint reaction forces of the nodes together with the largest and smallest reaction.
        /// </summary>
        /// <param name="model">an ETABS model</param>
        /// <returns>ResultSetNode</returns>
        internal override object ExtractResults(cSapModel model, string forceUnit, string lengthUnit)
        {
            // This must come before the selection below; otherwise items selected by an earlier
            // extraction would still feed JointReact.
            int ret = model.Results.Setup.DeselectAllCasesAndCombosForOutput();
            StructLoadAggregate sCase = null;
            if (IsCombo)
            {
                // ResultCaseIndex points into the combination table when IsCombo is true and into
                // the case table otherwise.
                sCase = Model.ModelRegistry.LoadCombinations[ResultCaseIndex];
                if (sCase == null)
                    return null;
                ret = model.Results.Setup.SetComboSelectedForOutput(sCase.Name, true);

                if (ret != 0)
                {
                    ggBasic.printMessage(GlobalStrings.Error_could_not_select_combo + sCase.Name);
                    return null;
                }
            }
            else
            {
                sCase = Model.ModelRegistry.LoadCases[ResultCaseIndex];
                if (sCase == null)
                    return null;
                ret = model.Results.Setup.SetCaseSelectedForOutput(sCase.Name, true);
                if (ret != 0)
                {
                    ggBasic.printMessage(GlobalStrings.Error_could_not_select_case + sCase.Name);
                    return null;
                }
            }

            // The arrays start with one entry and are passed by ref, so JointReact refills them on
            // each call; only row zero of each is read.
            int NumberResults = 1;
            string[] Obj = new string[1], Elm = new string[1], LoadCase = new string[1], StepType = new string[1];
            double[] StepNum = new double[1], F1 = new double[1], F2 = new double[1], F3 = new double[1]; ;
            double[] M1 = new double[1], M2 = new double[1], M3 = new double[1];

            List<int> goodIds = new List<int>();
            List<Vector3d> maj = new List<Vector3d>();

            Vector3d axisMax = new Vector3d(); Vector3d axisMin = new Vector3d();
            bool hadPoint = false;
            // idx is shared by both loops, so the second loop resumes just after the node that
            // seeded the extremes and no node is read twice.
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
                            // F1, F2 and F3 of the first row become the x, y and z of the vector,
                            // even if NumberResults reports more rows.
                            Vector3d vp = new Vector3d((double)F1.GetValue(0), (double)F2.GetValue(0), (double)F3.GetValue(0));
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
            // Strict comparisons keep the earlier vector on a tie. Example: lengths 5, 3, 8 in id
            // order give a seed of 5, then axisMin becomes 3 and axisMax becomes 8.
            while (idx < ObjectIds.Count)
                {
                    StructNode nd = Model.ModelRegistry.Nodes[ObjectIds[idx]];
                    ret = model.Results.JointReact(nd.Name, eItemTypeElm.ObjectElm, ref NumberResults,
                        ref Obj, ref Elm, ref LoadCase, ref StepType, ref StepNum, ref F1, ref F2, ref F3, ref M1, ref M2, ref M3);
                    // A nonzero return here skips the node without a message, unlike the first
                    // loop.
                    if (ret == 0)
                        {
                        if (NumberResults > 0)
                            {
                            Vector3d vp = new Vector3d((double)F1.GetValue(0), (double)F2.GetValue(0), (double)F3.GetValue(0));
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

            // If no node returns a row, both lists are empty and both extremes stay the zero
            // vector.
            ResultSetNode jrs = new ResultSetNode(goodIds, sCase.Name, "F", " ",
                maj, axisMax, axisMin);
            return jrs;
        }  //extractResult
    } //end class
}//end namespace
