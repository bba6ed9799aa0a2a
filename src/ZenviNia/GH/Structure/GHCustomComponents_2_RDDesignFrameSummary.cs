/*
 * Two Grasshopper components for composite beam utilisation summaries, placed in the "Verify"
 * subcategory. The query component reads frame elements, collects their IDs in input order, and
 * outputs a result query object built by valroLixUtil for those IDs. The decompose component takes
 * a GH_ResultSetCompositeBeamUtilisationSummary and copies each of its fields to its own output.
 * The two do not call each other; on the canvas, a wrapped result set reaches the decompose input.
 */
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using ZenviNia.Structure.Results;
using System.Collections.Generic;
using System;

namespace ZenviNia.GH.Structure
{
    public class ggQueryCompositeBeamUtilisationSummary : GH_Component
    {
        /// <summary>
        /// The name, category and subcategory come from valroLix so these components group with the
        /// rest of the plugin, and the description embeds ggCreateFrame.mLabel.
        /// </summary>
        public ggQueryCompositeBeamUtilisationSummary() : base(valroLix.mPref + "QueryCompositeBeamDesignSummary", "ggQCompBDS", "Query " + ggCreateFrame.mLabel + " Element Summary Utilisations", valroLix.mGHCat, valroLix.mGHSubCat + "Verify") { }
        /// <summary>
        /// Quinary exposure puts this component in the fifth group of its subcategory's toolbar
        /// panel.
        /// </summary>
        public override GH_Exposure Exposure => GH_Exposure.quinary;

        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Frame Elements", "E", "Frame Elements", GH_ParamAccess.list);
            // Flatten merges every branch of an incoming tree into one list, so a single solve
            // builds one query covering all supplied elements.
            pManager[0].DataMapping = GH_DataMapping.Flatten;
        }

        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Result Query", "Q", "Result Query", GH_ParamAccess.item);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            List<GH_Beam> l = new List<GH_Beam>();
            // GetDataList returns false when the input has no data, and then the output is left
            // unset for this solve.
            if (DA.GetDataList(0, l))
            {
                // Capacity is set to the input count; the IDs keep the same order as the incoming
                // elements.
                List<int> ids = new List<int>(l.Count);
                for (int i = 0; i < l.Count; i++)
                    ids.Add(l[i].Value.ID);
                // The query returned by valroLixUtil is wrapped in GH_ResultsExtract so it can
                // travel through the generic output parameter.
                GH_ResultsExtract r = new GH_ResultsExtract(valroLixUtil.createResultCompositeBeamUtilisationSummary(ids));
                DA.SetData(0, r);
            }
        }

        /// <summary>
        /// Write only defers to the base, so the component saves no extra state.
        /// </summary>
        public override bool Write(GH_IO.Serialization.GH_IWriter writer) { return base.Write(writer); }
        /// <summary>
        /// Grasshopper uses this GUID to identify the component in saved definitions, so changing
        /// it stops existing files from finding the component.
        /// </summary>
        public override Guid ComponentGuid => new Guid("{57514EC7-FB51-4C3B-A2E8-61946C39905B}");
        protected override System.Drawing.Bitmap Icon => Properties.Resources.BeamAttribute;
    }

    /// <summary>
    /// Unpacks one composite beam summary result set into separate outputs so that each field can
    /// be wired on its own.
    /// </summary>
    public class ggResultSetCompositeBeamUtilisationSummaryDecompose : GH_Component
    {
        public ggResultSetCompositeBeamUtilisationSummaryDecompose() : base(valroLix.mPref + "DecomposeResultCompositeBeamDesignSummary", "ggRDCompB", "Decompose Composite Beam Design Utilisation Summary Set Results", valroLix.mGHCat, valroLix.mGHSubCat + "Verify") { }
        /// <summary>
        /// Septenary exposure puts this component in the seventh group of the subcategory panel.
        /// </summary>
        public override GH_Exposure Exposure => GH_Exposure.septenary;

        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Result Set", "R", "Utilization Set Results of Composite Beam Elements", GH_ParamAccess.item);
        }

        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            // The order of registration here sets the output indices that SolveInstance writes to,
            // so adding or reordering outputs means renumbering the SetData calls.
            pManager.AddIntegerParameter("Element IDs", "I", "Element IDs", GH_ParamAccess.list);
            pManager.AddTextParameter("Design Section", "DS", "", GH_ParamAccess.list);
            pManager.AddNumberParameter("Beam Fy", "Fy", "", GH_ParamAccess.item);
            pManager.AddNumberParameter("Stud Dia", "D", "", GH_ParamAccess.list);
            pManager.AddTextParameter("Stud Layout", "L", "", GH_ParamAccess.list);
            pManager.AddBooleanParameter("Beam Shored", "S", "", GH_ParamAccess.list);
            pManager.AddNumberParameter("Beam Camber", "C", "", GH_ParamAccess.list);
            pManager.AddTextParameter("Pass or Fail", "P", "", GH_ParamAccess.list);
            pManager.AddNumberParameter("Reac Left", "RL", "", GH_ParamAccess.list);
            pManager.AddNumberParameter("Reac Right", "RR", "", GH_ParamAccess.list);
            pManager.AddNumberParameter("Max Moment Neg", "N", "", GH_ParamAccess.list);
            pManager.AddNumberParameter("Max Moment Pos", "P", "", GH_ParamAccess.list);
            pManager.AddNumberParameter("PPC", "PPC", "", GH_ParamAccess.list);
            pManager.AddNumberParameter("Overall Ratio", "OR", "", GH_ParamAccess.list);
            pManager.AddNumberParameter("Stud Ratio", "SR", "", GH_ParamAccess.list);
            pManager.AddNumberParameter("Str PM Ratio", "SPMR", "", GH_ParamAccess.list);
            pManager.AddNumberParameter("Const PM Ratio", "CPMR", "", GH_ParamAccess.list);
            pManager.AddNumberParameter("Str Shr Ratio", "SR", "", GH_ParamAccess.list);
            pManager.AddNumberParameter("Const Shr Ratio", "CR", "", GH_ParamAccess.list);
            pManager.AddNumberParameter("PCDL Df Ratio", "DL", "", GH_ParamAccess.list);
            pManager.AddNumberParameter("SDL Df Ratio", "SDL", "", GH_ParamAccess.list);
            pManager.AddNumberParameter("LL Df Ratio", "LL", "", GH_ParamAccess.list);
            pManager.AddNumberParameter("TotCam Df Ratio", "TC", "", GH_ParamAccess.list);
            pManager.AddNumberParameter("Freq Ratio", "F", "", GH_ParamAccess.list);
            pManager.AddNumberParameter("Mdamp Ratio", "D", "", GH_ParamAccess.list);
            pManager.AddNumberParameter("Max", "Max", "Maximum ratio value", GH_ParamAccess.item);
            pManager.AddNumberParameter("Min", "Min", "Minimum ratio value", GH_ParamAccess.item);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            GH_ResultSetCompositeBeamUtilisationSummary rs = null;
            // If the input is missing or cannot be cast to
            // GH_ResultSetCompositeBeamUtilisationSummary, GetData returns false and every output
            // stays empty.
            if (DA.GetData(0, ref rs))
            {
                ZenviNia.Structure.Results.SAPResultsSetCompositeBeamUtilisationSummary r = rs.Value;
                // Indices 0 to 24 receive whole lists from the result set, in the same order as
                // the outputs were registered.
                DA.SetDataList(0, r.mIDs);
                DA.SetDataList(1, r.mDesignSect);
                DA.SetDataList(2, r.mBeamFy);
                DA.SetDataList(3, r.mStudDia);
                DA.SetDataList(4, r.mStudLayout);
                DA.SetDataList(5, r.mBeamShored);
                DA.SetDataList(6, r.mBeamCamber);
                DA.SetDataList(7, r.mPassFail);
                DA.SetDataList(8, r.mReacLeft);
                DA.SetDataList(9, r.mReacRt);
                DA.SetDataList(10, r.mMmaxNeg);
                DA.SetDataList(11, r.mMmaxPos);
                DA.SetDataList(12, r.mPCC);
                DA.SetDataList(13, r.mOverallRatio);
                DA.SetDataList(14, r.mStudRatio);
                DA.SetDataList(15, r.mStrPMRat);
                DA.SetDataList(16, r.mConstPMRat);
                DA.SetDataList(17, r.mStrShrRat);
                DA.SetDataList(18, r.mConShrRat);
                DA.SetDataList(19, r.mPCDLDfRat);
                DA.SetDataList(20, r.mSDLDfRat);
                DA.SetDataList(21, r.mLLDfRat);
                DA.SetDataList(22, r.mTotCamDfRat);
                DA.SetDataList(23, r.mFreqRat);
                DA.SetDataList(24, r.mMdampRat);
                // The overall maximum and minimum ratios are single values, so they are set as
                // items rather than lists.
                DA.SetData(25, r.mMax);
                DA.SetData(26, r.mMin);
            }
        }

        public override bool Write(GH_IO.Serialization.GH_IWriter writer) { return base.Write(writer); }
        /// <summary>
        /// This GUID identifies the component in saved definitions and must stay distinct from the
        /// query component's GUID.
        /// </summary>
        public override Guid ComponentGuid => new Guid("{9A072CAB-921D-4921-B144-E179D1483582}");
        protected override System.Drawing.Bitmap Icon => Properties.Resources.BeamAttribute;
    }
}
