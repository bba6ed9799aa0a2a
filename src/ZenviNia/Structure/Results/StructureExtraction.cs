/*
 * Base for result extractors. Each one holds target object ids or names, a load case given by
 * registry index or by name, and a combo flag, and subclasses implement ExtractResults against the
 * ETABS model. SelectCasesForOutput deselects everything and selects one case or combination for
 * output. GetCaseName and GetLoadCaseName turn the index back into a name through the model
 * registry. ResultsExtract1d adds 1D options to the constructor that takes ids and an index.
 */
using ETABSv1;
using ZenviNia.Structure.SAP;
using ZenviNia.Structure.StructLoads;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace ZenviNia.Structure.Results
{
    public abstract class ResultsExtract
    {
        internal StructureAnalysisModel Model;
        internal List<int> ObjectIds = new List<int>();
        internal String ResultCaseName = "";
        internal List<String> NameRefs = new List<String>(), ExtraNames = new List<string>();
        internal List<bool> ComboFlags = new List<bool>();
        internal int ResultCaseIndex = -1;
        internal bool IsCombo = false;

        /// <summary>
        /// Returns the stored list itself, so changes the caller makes show up in this extractor.
        /// </summary>
        public List<int> getIDs()
        {
            return ObjectIds;
        }
        public ResultsExtract() { }
        protected ResultsExtract(List<string> nameRefs, StructureAnalysisModel mb)
        {
            NameRefs = nameRefs;
            Model = mb;
        }
        protected ResultsExtract(List<int> ids, StructureAnalysisModel mb)
        {
            ObjectIds = ids;
            Model = mb;
        }
        protected ResultsExtract(List<int> ids, String resultCaseName, bool combo, StructureAnalysisModel mb)
        {
            ObjectIds = ids;
            ResultCaseName = resultCaseName;
            Model = mb;
            IsCombo = combo;
        }
        protected ResultsExtract(List<int> ids, int resultcase, bool combo, StructureAnalysisModel mb)
        {
            ResultCaseIndex = resultcase;
            IsCombo = combo;
            ObjectIds = ids;
            Model = mb;
        }
        /// <summary>
        /// Single-object form; IsCombo stays false, so it always refers to a load case.
        /// </summary>
        protected ResultsExtract(int id, int resultcase, StructureAnalysisModel mb)
        {
            ResultCaseIndex = resultcase;
            ObjectIds.Add(id);
            Model = mb;
        }
        /// <summary>
        /// Subclasses read from the open model; the ones shown use message and version only as text
        /// in the returned set.
        /// </summary>
        internal abstract Object ExtractResults(cSapModel sapModel, String message, String version);
        /// <summary>
        /// Deselects every case and combo, then selects one. A positive ResultCaseIndex takes the
        /// name from the registry; otherwise ResultCaseName is used if set, and if not, name keeps
        /// the value the caller passed in. The loop body runs once and leaves by break or return.
        /// </summary>
        internal bool SelectCasesForOutput(cSapModel sapModel, ref string name)
        {
            int ok;
            ok = sapModel.Results.Setup.DeselectAllCasesAndCombosForOutput();
            while (true)
            {
                StructLoadAggregate lc = null;
                if (IsCombo)
                {
                    if(ResultCaseIndex > 0)
                    {
                        lc = Model.ModelRegistry.LoadCombinations[ResultCaseIndex];
                        if (lc == null)
                            return false;
                        name = lc.Name;
                    }
                    else if (!String.IsNullOrEmpty(ResultCaseName))
                        name = ResultCaseName;
                    // The API returns 0 on success; any other value is reported and ends with
                    // false, leaving all cases deselected.
                    if (sapModel.Results.Setup.SetComboSelectedForOutput(name, true) != 0)
                    {
                        ggBasic.printMessage("Error selecting combination case: " + name);
                        return false;
                    }
                    break;
                }
                if(ResultCaseIndex > 0)
                {
                    lc = Model.ModelRegistry.LoadCases[ResultCaseIndex];
                    if (lc == null)
                        return false;
                    name = lc.Name;
                }
                else if (!String.IsNullOrEmpty(ResultCaseName))
                    name = ResultCaseName;
                if (sapModel.Results.Setup.SetCaseSelectedForOutput(name, true) != 0)
                {
                    ggBasic.printMessage("Error selecting load case: " + name);
                    return false;
                }
                break;
            }
            return true;
        }
        /// <summary>
        /// Reads the registry directly at ResultCaseIndex, without the positive-index check used
        /// when selecting, and falls back to "All" when the entry is null.
        /// </summary>
        internal String GetCaseName()
        {
            StructLoadAggregate lc = null;
            if (IsCombo)
                lc = Model.ModelRegistry.LoadCombinations[ResultCaseIndex];
            else
                lc = Model.ModelRegistry.LoadCases[ResultCaseIndex];
            if (lc != null)
                return lc.Name;
            return "All";
        }
        /// <summary>
        /// Tries the load pattern at the index first, read as a StructLoadCase, then the
        /// combination at the same index, and returns empty text if neither exists.
        /// </summary>
        internal String GetLoadCaseName()
        {
            SAPLoadPattern lp = Model.ModelRegistry.LoadPatterns[ResultCaseIndex];
            StructLoadCase lc = lp;
            if (lc != null)
                return lc.Name;
            StructLoadCaseCombination lcom = Model.ModelRegistry.LoadCombinations[ResultCaseIndex];
            if(lcom != null)
                return lcom.Name;
            return "";
        }
    }
    public abstract partial class ResultsExtract1d : ResultsExtract
    {
        internal Results1DOption Options;
        public ResultsExtract1d()
        {
        }
        /// <summary>
        /// Passes the elements, case index and combo flag to the base; opt is stored by reference,
        /// so later changes to that Results1DOption are seen here.
        /// </summary>
        public ResultsExtract1d(List<int> elements, int resultcase, Results1DOption opt, bool combo, StructureAnalysisModel mb) : base(elements, resultcase, combo, mb)
        {
            Options = opt;
        }

    }

}
