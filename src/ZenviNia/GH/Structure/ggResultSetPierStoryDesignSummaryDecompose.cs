/*
 * Turns one pier-and-story design result into Grasshopper outputs so that each checked quantity
 * can be wired on its own. SolveInstance reads a GH_ResultSetPierStoryDesignSummary from the
 * single input. It writes the pier label and story as single items and the leg names as a list. It
 * then builds nineteen data trees in which branch i holds the values of leg i. Every tree is
 * filled in one loop over the legs and only then handed to its output, so the output indices used
 * in the loop, in SetDataTree and in RegisterOutputParams must stay in step.
 */
using System;

using Grasshopper.Kernel;
using Rhino.Geometry;

using ZenviNia.Structure;
using GH_IO.Serialization;
using Grasshopper.Kernel.Data;
using Grasshopper.Kernel.Types;
using ZenviNia.Structure.Results;

namespace ZenviNia.GH.Structure {
    /// <summary>
    /// A Grasshopper component with one item input and twenty-two outputs. It has no fields, so
    /// each solve depends only on the incoming result.
    /// </summary>
    public class ggResultSetPierStoryDesignSummaryDecompose : GH_Component {
        /// <summary>
        /// The full name starts with the shared prefix. The component sits in the shared category,
        /// under the subcategory formed by appending "Verify". The nickname and description are
        /// fixed strings.
        /// </summary>
        public ggResultSetPierStoryDesignSummaryDecompose() : base(valroLix.mPref + "DecomposeResultPierStoryDesignSummary", "ggRDSPS", "Decompose a Story Pier Design Result", valroLix.mGHCat, valroLix.mGHSubCat + "Verify") { }
        /// <summary>
        /// Places the component in the seventh exposure group of its panel.
        /// </summary>
        public override GH_Exposure Exposure => GH_Exposure.septenary;
        /// <summary>
        /// With item access, each solve gets one result object, so a list or tree of results makes
        /// Grasshopper run SolveInstance once per item.
        /// </summary>
        protected override void RegisterInputParams(GH_InputParamManager pManager) { pManager.AddGenericParameter("Result Set", "R", "Utilization Set Results of 1d Concrete Column Elements", GH_ParamAccess.item); }
        /// <summary>
        /// The order of registration fixes each output's index. Outputs 0 to 2 are per-pier values,
        /// and 3 to 21 are per-leg trees that SolveInstance addresses by those same numbers, so
        /// inserting or moving a parameter here shifts every later index.
        /// </summary>
        protected override void RegisterOutputParams(GH_OutputParamManager pManager) {
            pManager.AddTextParameter("Pier Label", "P", "Pier Label", GH_ParamAccess.item);
            pManager.AddTextParameter("Story", "S", "Pier Story", GH_ParamAccess.item);
            pManager.AddTextParameter("Pier Leg", "L", "Pier Design Leg", GH_ParamAccess.list);
            // Tree access gives each leg its own branch, because one leg can carry several design
            // stations and therefore several values per output.
            pManager.AddTextParameter("Leg Design Station", "S", "Pier Design Leg Station", GH_ParamAccess.tree);
            pManager.AddNumberParameter("DC Ratio", "R", "DC Ratio", GH_ParamAccess.tree);
            pManager.AddNumberParameter("StressCompLeft", "SL", "StressCompLeft", GH_ParamAccess.tree);
            pManager.AddNumberParameter("StressCompRight", "SR", "StressCompRight", GH_ParamAccess.tree);
            pManager.AddNumberParameter("StressLimitLeft", "LL", "StressLimitLeft", GH_ParamAccess.tree);
            pManager.AddNumberParameter("StressLimitRight", "LR", "StressLimitRight", GH_ParamAccess.tree);
            pManager.AddNumberParameter("CDepthLeft", "DL", "CDepthLeft", GH_ParamAccess.tree);
            pManager.AddNumberParameter("CLimitLeft", "LL", "CLimitLeft", GH_ParamAccess.tree);
            pManager.AddNumberParameter("CDepthRight", "DR", "CDepthRight", GH_ParamAccess.tree);
            pManager.AddNumberParameter("CLimitRight", "LR", "CLimitRight", GH_ParamAccess.tree);
            pManager.AddNumberParameter("InelasticRotDemand", "RD", "InelasticRotDemand", GH_ParamAccess.tree);
            pManager.AddNumberParameter("InelasticRotCapacity", "RC", "InelasticRotCapacity", GH_ParamAccess.tree);
            pManager.AddNumberParameter("NormCompStress", "S", "NormCompStress", GH_ParamAccess.tree);
            pManager.AddNumberParameter("NormCompStressLimit", "SL", "NormCompStressLimit", GH_ParamAccess.tree);
            pManager.AddNumberParameter("BZoneL", "ZL", "BZoneL", GH_ParamAccess.tree);
            pManager.AddNumberParameter("BZoneR", "ZR", "BZoneR", GH_ParamAccess.tree);
            pManager.AddNumberParameter("BZoneLength", "", "BZoneLength", GH_ParamAccess.tree);
            pManager.AddTextParameter("Error Summary", "Ë", "includes the design error messages for the frame object", GH_ParamAccess.tree);
            pManager.AddTextParameter("Error Warning", "W", "includes the design warning messages for the frame object", GH_ParamAccess.tree);
        }

        protected override void SolveInstance(IGH_DataAccess DA) {
            GH_ResultSetPierStoryDesignSummary gh = null;
            // GetData returns false when the input holds nothing or its value cannot be cast to
            // GH_ResultSetPierStoryDesignSummary, and in that case no output is set for this
            // iteration.
            if (DA.GetData(0, ref gh)) {
                // The wrapper's Value is the design result itself. Its lists, indexed by leg, feed
                // all the tree outputs below.
                SAPResultsSetPierSummaryDesign ss = gh.Value;
                DA.SetData(0, ss.mPierLabel);
                DA.SetData(1, ss.mStory);
                // The leg list also sets how many branches each tree gets, because the loop below
                // runs over its count.
                DA.SetDataList(2, ss.mPierLegs);
                // There is one structure per tree output, and each is filled completely before any
                // is assigned. The stations and the two message trees hold text, while the rest
                // hold numbers.
                GH_Structure<GH_String> ghStations = new GH_Structure<GH_String>();
                GH_Structure<GH_Number> ghDCRatio = new GH_Structure<GH_Number>();
                GH_Structure<GH_Number> ghStressLeft = new GH_Structure<GH_Number>();
                GH_Structure<GH_Number> ghStressRight = new GH_Structure<GH_Number>();
                GH_Structure<GH_Number> ghLeftLimit = new GH_Structure<GH_Number>();
                GH_Structure<GH_Number> ghRightLimit = new GH_Structure<GH_Number>();
                GH_Structure<GH_Number> ghCDepthLeft = new GH_Structure<GH_Number>();
                GH_Structure<GH_Number> ghCDepthLimitLeft = new GH_Structure<GH_Number>();
                GH_Structure<GH_Number> ghCDepthRight = new GH_Structure<GH_Number>();
                GH_Structure<GH_Number> ghCDepthLimitRight = new GH_Structure<GH_Number>();
                GH_Structure<GH_Number> ghDemand = new GH_Structure<GH_Number>();
                GH_Structure<GH_Number> ghCapacity = new GH_Structure<GH_Number>();
                GH_Structure<GH_Number> ghStress = new GH_Structure<GH_Number>();
                GH_Structure<GH_Number> ghLimit = new GH_Structure<GH_Number>();
                GH_Structure<GH_Number> ghBZoneL = new GH_Structure<GH_Number>();
                GH_Structure<GH_Number> ghBZoneR = new GH_Structure<GH_Number>();
                GH_Structure<GH_Number> ghBZoneLength = new GH_Structure<GH_Number>();
                GH_Structure<GH_String> ghErrors = new GH_Structure<GH_String>();
                GH_Structure<GH_String> ghWarnings = new GH_Structure<GH_String>();
                // The leg count drives the loop, so every per-leg list must hold at least that many
                // inner lists. Otherwise the indexer throws.
                for (int i = 0; i < ss.mPierLegs.Count; ++i) {
                    // ParameterTargetPath gives the path this iteration writes to on the given
                    // output, and AppendElement(i) adds the leg index. For example, when the
                    // component solves on path {0}, leg 2's stations land on {0;2}. ConvertAll
                    // wraps each raw value in the goo type that the structure holds.
                    ghStations.AppendRange(ss.mStations[i].ConvertAll(x => new GH_String(x)), DA.ParameterTargetPath(3).AppendElement(i));
                    ghDCRatio.AppendRange(ss.mDCRatio[i].ConvertAll(x => new GH_Number(x)), DA.ParameterTargetPath(4).AppendElement(i));
                    ghStressLeft.AppendRange(ss.mStressCompLeft[i].ConvertAll(x => new GH_Number(x)), DA.ParameterTargetPath(5).AppendElement(i));
                    ghStressRight.AppendRange(ss.mStressCompRight[i].ConvertAll(x => new GH_Number(x)), DA.ParameterTargetPath(6).AppendElement(i));
                    ghLeftLimit.AppendRange(ss.mStressLimitLeft[i].ConvertAll(x => new GH_Number(x)), DA.ParameterTargetPath(7).AppendElement(i));
                    ghRightLimit.AppendRange(ss.mStressLimitRight[i].ConvertAll(x => new GH_Number(x)), DA.ParameterTargetPath(8).AppendElement(i));
                    ghCDepthLeft.AppendRange(ss.mCDepthLeft[i].ConvertAll(x => new GH_Number(x)), DA.ParameterTargetPath(9).AppendElement(i));
                    ghCDepthLimitLeft.AppendRange(ss.mCLimitLeft[i].ConvertAll(x => new GH_Number(x)), DA.ParameterTargetPath(10).AppendElement(i));
                    ghCDepthRight.AppendRange(ss.mCDepthRight[i].ConvertAll(x => new GH_Number(x)), DA.ParameterTargetPath(11).AppendElement(i));
                    ghCDepthLimitRight.AppendRange(ss.mCLimitRight[i].ConvertAll(x => new GH_Number(x)), DA.ParameterTargetPath(12).AppendElement(i));
                    ghDemand.AppendRange(ss.mInelasticRotDemand[i].ConvertAll(x => new GH_Number(x)), DA.ParameterTargetPath(13).AppendElement(i));
                    ghCapacity.AppendRange(ss.mInelasticRotCapacity[i].ConvertAll(x => new GH_Number(x)), DA.ParameterTargetPath(14).AppendElement(i));
                    ghStress.AppendRange(ss.mNormCompStress[i].ConvertAll(x => new GH_Number(x)), DA.ParameterTargetPath(15).AppendElement(i));
                    ghLimit.AppendRange(ss.mNormCompStressLimit[i].ConvertAll(x => new GH_Number(x)), DA.ParameterTargetPath(16).AppendElement(i));
                    ghBZoneL.AppendRange(ss.mBZoneL[i].ConvertAll(x => new GH_Number(x)), DA.ParameterTargetPath(17).AppendElement(i));
                    ghBZoneR.AppendRange(ss.mBZoneR[i].ConvertAll(x => new GH_Number(x)), DA.ParameterTargetPath(18).AppendElement(i));
                    ghBZoneLength.AppendRange(ss.mBZoneLength[i].ConvertAll(x => new GH_Number(x)), DA.ParameterTargetPath(19).AppendElement(i));
                    // Messages use the same leg branching, so branch i of the error and warning
                    // trees lines up with branch i of every numeric tree and with item i of the
                    // leg list.
                    ghErrors.AppendRange(ss.mErrMsg[i].ConvertAll(x=> new GH_String(x)), DA.ParameterTargetPath(20).AppendElement(i));
                    ghWarnings.AppendRange(ss.mWarnMsg[i].ConvertAll(x => new GH_String(x)), DA.ParameterTargetPath(21).AppendElement(i));
                }
                // Each tree goes to the output whose index built its branch paths in the loop, so
                // the per-leg branches stay under that output's own target path.
                DA.SetDataTree(3, ghStations);
                DA.SetDataTree(4, ghDCRatio);
                DA.SetDataTree(5, ghStressLeft);
                DA.SetDataTree(6, ghStressRight);
                DA.SetDataTree(7, ghLeftLimit);
                DA.SetDataTree(8, ghRightLimit);
                DA.SetDataTree(9, ghCDepthLeft);
                DA.SetDataTree(10, ghCDepthLimitLeft);
                DA.SetDataTree(11, ghCDepthRight);
                DA.SetDataTree(12, ghCDepthLimitRight);
                DA.SetDataTree(13, ghDemand);
                DA.SetDataTree(14, ghCapacity);
                DA.SetDataTree(15, ghStress);
                DA.SetDataTree(16, ghLimit);
                DA.SetDataTree(17, ghBZoneL);
                DA.SetDataTree(18, ghBZoneR);
                DA.SetDataTree(19, ghBZoneLength);
                DA.SetDataTree(20, ghErrors);
                DA.SetDataTree(21, ghWarnings);
            }
        }
        /// <summary>
        /// Adds nothing to the base serialization, so saved files keep only the standard component
        /// data.
        /// </summary>
        public override bool Write(GH_IWriter writer) { return base.Write(writer); }
        /// <summary>
        /// Grasshopper matches saved definitions to this component through this identifier, so
        /// changing it would stop existing files from finding the component.
        /// </summary>
        public override Guid ComponentGuid => new Guid("{A5C1BE3C-56F9-4B9E-B62B-DB6EA748B0DE}");
        protected override System.Drawing.Bitmap Icon => Properties.Resources.acWall;
    }
}
