/*
 * Reads node displacements for one load case or combination from an ETABS model through cSapModel.
 * ExtractResults clears the output selection, selects the case or combination at ResultCaseIndex
 * in the model registry, then queries JointDispl for each id in ObjectIds in order. The first node
 * that returns rows seeds both the largest and smallest vectors by length, and later nodes are
 * compared against them. The ids, vectors and extremes are packed into a ResultSetNode named after
 * the case or combination.
 */
using System;
using ZenviNia.Structure;
using System.Collections.Generic;
using System.Linq;
using Rhino.Geometry;
using ETABSv1;

namespace ZenviNia.Structure.Results
{
    /// <summary>
    /// Options for setting up a query on the results model
    /// </summary>
    public partial class Results1DOption
    {
        /// <summary>
        /// Stores the flags as given: absoluteVals in AbsoluteValues and interesting in
        /// mIntermediate.
        /// </summary>
        public Results1DOption(bool absoluteVals, bool interesting)
        {
            AbsoluteValues = absoluteVals;
            mIntermediate = interesting;
        }
            
    }   

    /// <summary>
    /// Options for setting up a query on the 2d results model
    /// </summary>
    public partial class Results2DOption
    {
    }

    //extraction of values

    /// <summary>
    /// Extract Design results for 1D elements
    /// </summary>
    public abstract partial class ResultsExtract1d : ResultsExtract
    {
    }

    public class ResultsExtractNodeDisplacement : ResultsExtract
    {

        public ResultsExtractNodeDisplacement(List<int> ids, int resultcase, bool combo, StructureAnalysisModel mb)
            :base(ids, resultcase, combo, mb) { }

        /// <summary>
        /// Returns a new empty list on every call.
        /// </summary>
        internal List<object> getResults()
        {
            List<object> retceano = new List<object>();
            return retceano;

        }

        internal override object ExtractResults(cSapModel model, string forceUnit, string lengthUnit)
        {
            int i;

            i = model.Results.Setup.DeselectAllCasesAndCombosForOutput();
            // Holds the selected case or combination. Its Name is used both to select output and
            // to label the result, so a missing registry entry returns null before any node is
            // queried.
            StructLoads.StructLoadAggregate casecombo = null;
            if (IsCombo)
            {
                casecombo = Model.ModelRegistry.LoadCombinations[ResultCaseIndex];
                if (casecombo == null) return null;

                i = model.Results.Setup.SetComboSelectedForOutput(casecombo.Name);
                // A nonzero code means the selection call failed, so the name is reported and null
                // is returned without querying any node.
                if (i != 0)
                {
                    ggBasic.printMessage("Could not select combination for output: " + casecombo.Name);
                    return null;
                }
            }
            else
            {
                casecombo = Model.ModelRegistry.LoadCases[ResultCaseIndex];
                if (casecombo == null) return null;

                i = model.Results.Setup.SetCaseSelectedForOutput(casecombo.Name);
                if (i != 0)
                {
                    ggBasic.printMessage("Could not select case for output: " + casecombo.Name);
                    return null;
                }
            }

            int bob = 1;
            int ret;
            // These are single-element buffers passed by ref. Only index 0 of x, y and z is read
            // after each call, so one row per node is kept and the rotations go unused.
            string[] ss1 = new string[1];
            string[] ss2 = new string[1];
            string[] ss3 = new string[1];
            string[] ss4 = new string[1];
            double[] stepNum = new double[1];
            double[] x = new double[1];
            double[] y = new double[1];
            double[] z = new double[1];
            double[] rotx = new double[1];
            double[] roty = new double[1];
            double[] rotz = new double[1];
            List<int> res_ids = new List<int>();
            List<Vector3d> res_vec = new List<Vector3d>();
            Vector3d ss_max = new Vector3d(), ss_min = new Vector3d(), vec_n;
            StructNode n;

            // i carries over into the while loop. This pass stops at the first node whose Element
            // query succeeds with bob above zero. For ids [a, b, c] where a fails and b succeeds,
            // the break leaves i = 1, and only c is queried below.
            for (i = 0; i < ObjectIds.Count; i++)
            {
                n = Model.ModelRegistry.Nodes[ObjectIds[i]];

                //Generated joints first
                ret = model.Results.JointDispl(n.Name, ETABSv1.eItemTypeElm.Element, ref bob,
                    ref ss1, ref ss2, ref ss3, ref ss4, ref stepNum, ref x, ref y, ref z, ref rotx, ref roty, ref rotz);

                if (ret == 0)
                {
                    if (bob > 0)
                    {
                        vec_n = new Vector3d(x[0], y[0], z[0]);
                        // Seeding both extremes with the first vector gives the comparisons below
                        // a baseline. If no node succeeds, both stay zero vectors and the lists
                        // stay empty.
                        ss_max = vec_n;
                        ss_min = vec_n;
                        res_ids.Add(ObjectIds[i]);
                        res_vec.Add(vec_n);
                        break;
                    }
                }
                else
                {
                    ggBasic.printMessage("Extraction from node " + n.Name);
                }
            }

            //Then normal joints
            i++;
            while (i < ObjectIds.Count)
            {
                n = Model.ModelRegistry.Nodes[ObjectIds[i]];

                ret = model.Results.JointDispl(n.Name, ETABSv1.eItemTypeElm.ObjectElm, ref bob,
                    ref ss1, ref ss2, ref ss3, ref ss4, ref stepNum, ref x, ref y, ref z, ref rotx, ref roty, ref rotz);

                // Failed or empty queries are skipped, which keeps res_ids and res_vec aligned
                // index by index.
                if (ret == 0 && bob > 0)
                {
                    vec_n = new Vector3d(x[0], y[0], z[0]);
                    // Extremes are chosen by length alone: a vector of length 5 replaces a max of
                    // length 3 whatever its direction.
                    if (vec_n.Length > ss_max.Length)
                    {
                        ss_max = vec_n;
                    }
                    if (vec_n.Length < ss_min.Length)
                    {
                        ss_min = vec_n;
                    }

                    res_ids.Add(ObjectIds[i]);
                    res_vec.Add(vec_n);
                }
                i++;
            }

            return new ResultSetNode(res_ids, casecombo.Name, "storydrift", "", res_vec, ss_max, ss_min);
        }
    }
}
