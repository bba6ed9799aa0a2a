using System.Collections.Generic;
using System.Linq;
using ETABSv1;

namespace ZenviNia.Structure.Results
{
    /// <summary>
    /// The concrete column design summary (DesignConcrete.GetSummaryResultsColumn) of each frame
    /// asked for: its design section, whether it was checked or designed, and per station the PMM
    /// combination, rebar area and ratio, the major and minor shear combinations and rebar areas,
    /// errors and warnings. Frames without results are left out; lengths are in lengthUnit.
    /// </summary>
    public class SAPResultsExtractConcColumnUtilisationSummarySet : ResultsExtract
    {
        public SAPResultsExtractConcColumnUtilisationSummarySet(List<int> ids, StructureAnalysisModel model) : base(ids, model) { }
        internal override object ExtractResults(cSapModel db, string forceUnit, string lengthUnit)
        {
            SAPResultsSetConcColumnUtilisationSummary rs = new SAPResultsSetConcColumnUtilisationSummary { mResult = "Concrete Column Design", mUnit = lengthUnit };
            int n = 0;
            int[] option = new int[1];
            string[] frames = new string[1], pmmCombo = new string[1], vMajorCombo = new string[1], vMinorCombo = new string[1], errors = new string[1], warnings = new string[1];
            double[] location = new double[1], pmmArea = new double[1], pmmRatio = new double[1], avMajor = new double[1], avMinor = new double[1];
            foreach (int id in ObjectIds)
            {
                string name = Model.ModelRegistry.Elements2[id].Name, section = "";
                if (db.DesignConcrete.GetSummaryResultsColumn(name, ref n, ref frames, ref option, ref location, ref pmmCombo, ref pmmArea, ref pmmRatio,
                    ref vMajorCombo, ref avMajor, ref vMinorCombo, ref avMinor, ref errors, ref warnings, eItemType.Objects) != 0 || n == 0)
                {
                    ggBasic.printMessage(StringTable.Lookup(29045) + name);
                    continue;
                }
                db.DesignConcrete.GetDesignSection(name, ref section);
                rs.mIDs.Add(id);
                rs.mDesignSections.Add(section);
                // MyOption is 1 for a checked column, 2 for a designed one (the same at every station).
                rs.mMyOption.Add(option[0] == 1 ? "Check" : "Design");
                rs.mLocation.Add(location.ToList());
                rs.mPMMCombo.Add(pmmCombo.ToList());
                rs.mPMMArea.Add(pmmArea.ToList());
                rs.mPMMRatio.Add(pmmRatio.ToList());
                rs.mVMajorCombo.Add(vMajorCombo.ToList());
                rs.mAVMajor.Add(avMajor.ToList());
                rs.mVMinorCombo.Add(vMinorCombo.ToList());
                rs.mAVMinor.Add(avMinor.ToList());
                rs.mErrorSummary.Add(errors.ToList());
                rs.mWarningSummary.Add(warnings.ToList());
            }
            return rs;
        }
    }
}
