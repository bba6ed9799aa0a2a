/*
 * Splits a shear-wall pier design result into separate Grasshopper outputs. SolveInstance reads
 * one GH_ResultSetShearWallDesignSummary and sends the pier label out as an item. It sends the
 * story identifiers, section types and design types out as lists. It rewraps each per-story design
 * summary and reinforcement summary in its own goo type. Output 4 therefore yields
 * GH_ResultSetPierStoryDesignSummary values, which the pier story decompose component takes as
 * input, so the two components can be chained.
 */
using System;
using System.Collections.Generic;

using Grasshopper.Kernel;
using Rhino.Geometry;

using ZenviNia.Structure;
using GH_IO.Serialization;
using Grasshopper.Kernel.Types;
using ZenviNia.Structure.Results;

namespace ZenviNia.GH.Structure {
    public class ggResultSetShearWallDesignPierSummaryDecompose : GH_Component {
        public ggResultSetShearWallDesignPierSummaryDecompose() : base(valroLix.mPref + "DecomposeResultShearWallDesignPierSummary", "ggRDSWP", "Decompose Concrete Column Design Utilisation Summary Set Results", valroLix.mGHCat, valroLix.mGHSubCat + "Verify") { }
        public override GH_Exposure Exposure => GH_Exposure.septenary;
        protected override void RegisterInputParams(GH_InputParamManager pManager) { pManager.AddGenericParameter("Result Set", "R", "Utilization Set Results of 1d Concrete Column Elements", GH_ParamAccess.item); }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager) {
            pManager.AddTextParameter("Pier", "P", "Pier Label", GH_ParamAccess.item);
            pManager.AddTextParameter("Stories", "S", "List of Stories Relating to Pier Result", GH_ParamAccess.list);
            pManager.AddTextParameter("Pier Section Type", "S", "List of corresponding Pier Section Types", GH_ParamAccess.list);
            pManager.AddTextParameter("Pier Design Type", "D", "List of corresponding Pier Design Types", GH_ParamAccess.list);
            pManager.AddGenericParameter("Design Summary", "DS", "List of Pier Design Summary Results for each level", GH_ParamAccess.list);
            pManager.AddGenericParameter("Design Reo Summary", "DR", "List of Pier Design Reinforcement Summary Results for each level", GH_ParamAccess.list);
        }

        protected override void SolveInstance(IGH_DataAccess DA) {
            GH_ResultSetShearWallDesignSummary ghSummary = null;
            // GetData returns false for an empty input or a value that cannot be cast to
            // GH_ResultSetShearWallDesignSummary, and then all six outputs stay unset.
            if (DA.GetData(0, ref ghSummary)) {
                SAPResultSetShearWallDesignPierResult ss = ghSummary.Value;
                DA.SetData(0, ss.mPierLabel);
                DA.SetDataList(1, ss.mIDs);
                DA.SetDataList(2, ss.mPierSectionType);
                DA.SetDataList(3, ss.mDesigntype);
                // ConvertAll builds a new wrapper per story summary, so each goes out as goo that
                // a downstream component can cast back to the summary type.
                DA.SetDataList(4, ss.mPierDesignSummaries.ConvertAll(x => new GH_ResultSetPierStoryDesignSummary(x)));
                DA.SetDataList(5, ss.mPierReoSummaries.ConvertAll(x => new GH_ResultSetPierStoryDesignReoSummary(x)));
            }
        }
        public override bool Write(GH_IWriter writer) { return base.Write(writer); }
        /// <summary>
        /// Grasshopper matches saved definitions to this component by this identifier, so it must
        /// not change.
        /// </summary>
        public override Guid ComponentGuid => new Guid("{E32C2394-2A7D-4F02-B91A-11E08A309A40}");
        protected override System.Drawing.Bitmap Icon => Properties.Resources.acWall;
    }
}
