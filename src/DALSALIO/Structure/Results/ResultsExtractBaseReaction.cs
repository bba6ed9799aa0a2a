using System.Collections.Generic;
using ETABSv1;
using ZenviNia;
using System;
using ZenviNia.Structure.SAP;
using ZenviNia.Structure.StructLoads;
using ZenviNia.Structure;
using Rhino.Geometry;

namespace ZenviNia.Structure.Results
{
    /// <summary>
    /// This extracts the base reaction value of a SAP structure
    /// </summary>
    public class ResultsExtractBaseReaction : ResultsExtract
    {
        public ResultsExtractBaseReaction(int resultcase, bool combo, StructureAnalysisModel mb)
            : base(new List<int>(), resultcase, combo, mb)
        {  }

        /// <summary>
        /// Returns base reaction.
        /// </summary>
        /// <param name="model">cSapModel</param>
        /// <returns>ResultBaseReaction</returns>
        internal override object ExtractResults(cSapModel model, string forceUnit, string lengthUnit)
        {
            // Output selection is persistent model state, so everything is cleared first;
            // otherwise cases chosen by an earlier extraction would also appear in this result.
            int ret = model.Results.Setup.DeselectAllCasesAndCombosForOutput();

            StructLoadAggregate sCase = null;
            if (IsCombo)
            {
                // mCase indexes either the combo table or the case table depending on IsCombo;
                // the same index means a different item in each.
                sCase = Model.ModelRegistry.LoadCombinations[ResultCaseIndex];
                if (sCase == null)
                    return null;
                // A nonzero return code from the API means failure; continuing would read results
                // for whatever selection happened to be left over.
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
                ret = model.Results.Setup.SetCaseSelectedForOutput(sCase.Name,true);
                if (ret != 0)
                {
                    ggBasic.printMessage(GlobalStrings.Error_could_not_select_case + sCase.Name);
                    return null;
                }
            }

            // The arrays start empty or as placeholders, and BaseReact replaces them by reference
            // with arrays sized to the actual result count.
            int NumberResults = 1;
            string[] GroupName = { sCase.Name };
            string[] LoadCase = new string[0];
            double[] StepNum = new double[0];
            double[] fx = new double[0];
            double[] fy = new double[0];
            double[] fz = new double[0];
            double[] mx = new double[0];
            double[] my = new double[0];
            double[] mz = new double[0];
            double CentX = 0;
            double CentY = 0;
            double CentZ = 0;

            //extract the base reaction
            ret = model.Results.BaseReact(ref NumberResults,
                ref GroupName,
                ref LoadCase,
                ref StepNum,
                ref fx, ref fy, ref fz, ref mx, ref my, ref mz,
                ref CentX, ref CentY, ref CentZ);
            // A nonzero return code of BaseReact or a zero count yields no result. Each component
            // falls back to 0 if its array came back empty, and only the first row is kept.
            if (ret == 0 && NumberResults > 0)
                return new ResultBaseReaction(sCase.Name, GlobalStrings.Base_Reaction, "", fx.Length > 0 ? fx[0] : 0,
                    fy.Length > 0 ? fy[0] : 0, fz.Length > 0 ? fz[0] : 0, mx.Length > 0 ? mx[0] : 0, my.Length > 0 ? my[0] : 0, mz.Length > 0 ? mz[0] : 0
                    , new Point3d(CentX, CentY, CentZ)); //return the first there should only be 1

            return null;
        }
    }//end class
}//end namespace
