/*
 * Decomposes a story pier reinforcement design result into Grasshopper outputs. The pier label and
 * story are single values, and the pier legs are a list. Every per-leg field is written as a data
 * tree with one branch per leg, and the branch path is the output's target path with the leg index
 * appended. Each per-leg collection in the result is read by leg index, so each one needs at least
 * as many entries as there are legs.
 */
using System;

using Grasshopper.Kernel;
using Grasshopper.Kernel.Special;
using Grasshopper.Kernel.Types;
using Grasshopper;
using Grasshopper.Kernel.Parameters;
using GH_IO.Serialization;
using Rhino.Geometry;
using ZenviNia.Structure;
using ZenviNia.Ifc;
using System.Windows.Forms;
using Rhino.Display;

namespace ZenviNia.GH.Structure
{
    /// <summary>
    /// Takes a GH_ResultSetPierStoryDesignReoSummary and unpacks its SAPResultsSetPierSummaryReo
    /// into sixteen outputs.
    /// </summary>
    public class ggResultSetPierStoryDesignReoSummaryDecompose : GH_Component
    {
        public ggResultSetPierStoryDesignReoSummaryDecompose() : base(valroLix.mPref + "DecomposeResultPierStoryDesignReoSummary", "ggRDSPS", "Decompose a Story Pier Design Reo Result", valroLix.mGHCat, valroLix.mGHSubCat + "Verify") { }
        public override GH_Exposure Exposure => GH_Exposure.septenary;
        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            // A generic parameter is used so the wrapped result set can be received; the cast to
            // the concrete type happens in GetData.
            pManager.AddGenericParameter("Result Set", "R", "Utilization Set Results of 1d Concrete Column Elements", GH_ParamAccess.item);
        }

        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddTextParameter("Pier Label", "P", "Pier Label", GH_ParamAccess.item);
            pManager.AddTextParameter("Story", "S", "Pier Story", GH_ParamAccess.item);
            pManager.AddTextParameter("Pier Leg", "L", "Pier Design Leg", GH_ParamAccess.list);
            // Outputs from here on use tree access because each pier leg fills its own branch.
            pManager.AddTextParameter("Leg Design Station", "S", "Pier Design Leg Station", GH_ParamAccess.tree);
            pManager.AddTextParameter("EdgeBar", "B", "EdgeBar", GH_ParamAccess.tree);
            pManager.AddTextParameter("EndBar", "B", "EndBar", GH_ParamAccess.tree);
            pManager.AddNumberParameter("BarSpacing", "S", "BarSpacing", GH_ParamAccess.tree);
            pManager.AddNumberParameter("ReinfPercent", "RP", "ReinfPercent", GH_ParamAccess.tree);
            pManager.AddNumberParameter("CurrPercent", "CP", "CurrPercent", GH_ParamAccess.tree);
            pManager.AddNumberParameter("EdgeLeft", "L", "EdgeLeft", GH_ParamAccess.tree);
            pManager.AddNumberParameter("EdgeRight", "R", "EdgeRight", GH_ParamAccess.tree);
            pManager.AddNumberParameter("AsLeft", "L", "AsLeft", GH_ParamAccess.tree);
            pManager.AddNumberParameter("AsRight", "R", "AsRight", GH_ParamAccess.tree);
            pManager.AddNumberParameter("ShearAv", "S", "ShearAv", GH_ParamAccess.tree);
            pManager.AddTextParameter("Error Summary", "Ë", "includes the design error messages for the frame object", GH_ParamAccess.tree);
            pManager.AddTextParameter("Error Warning", "W", "includes the design warning messages for the frame object", GH_ParamAccess.tree);

        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            GH_ResultSetPierStoryDesignReoSummary rs = null;
            // When no result set arrives or the cast fails, nothing is written and all outputs
            // stay empty.
            if (DA.GetData(0, ref rs))
            {
                ZenviNia.Structure.Results.SAPResultsSetPierSummaryReo r = rs.Value;
                DA.SetData(0, r.mPierLabel);
                DA.SetData(1, r.mStory);
                DA.SetDataList(2, r.mPierLegs);
                // EdgeBar and EndBar are bar size labels, so they are collected as text.
                Grasshopper.Kernel.Data.GH_Structure<GH_String> stations = new Grasshopper.Kernel.Data.GH_Structure<GH_String>();
                Grasshopper.Kernel.Data.GH_Structure<GH_String> edgeBar = new Grasshopper.Kernel.Data.GH_Structure<GH_String>();
                Grasshopper.Kernel.Data.GH_Structure<GH_String> endBar = new Grasshopper.Kernel.Data.GH_Structure<GH_String>();
                // Numeric per-leg values are wrapped as GH_Number, because GH_Structure holds
                // Grasshopper goo types rather than raw doubles.
                Grasshopper.Kernel.Data.GH_Structure<GH_Number> barSpacing = new Grasshopper.Kernel.Data.GH_Structure<GH_Number>();
                Grasshopper.Kernel.Data.GH_Structure<GH_Number> reinfPerc = new Grasshopper.Kernel.Data.GH_Structure<GH_Number>();
                Grasshopper.Kernel.Data.GH_Structure<GH_Number> currPerc = new Grasshopper.Kernel.Data.GH_Structure<GH_Number>();
                Grasshopper.Kernel.Data.GH_Structure<GH_Number> edgeLeft = new Grasshopper.Kernel.Data.GH_Structure<GH_Number>();
                Grasshopper.Kernel.Data.GH_Structure<GH_Number> edgeRight = new Grasshopper.Kernel.Data.GH_Structure<GH_Number>();
                Grasshopper.Kernel.Data.GH_Structure<GH_Number> asLeft = new Grasshopper.Kernel.Data.GH_Structure<GH_Number>();
                Grasshopper.Kernel.Data.GH_Structure<GH_Number> asRight = new Grasshopper.Kernel.Data.GH_Structure<GH_Number>();
                Grasshopper.Kernel.Data.GH_Structure<GH_Number> shearAv = new Grasshopper.Kernel.Data.GH_Structure<GH_Number>();
                Grasshopper.Kernel.Data.GH_Structure<GH_String> err = new Grasshopper.Kernel.Data.GH_Structure<GH_String>();
                Grasshopper.Kernel.Data.GH_Structure<GH_String> warn = new Grasshopper.Kernel.Data.GH_Structure<GH_String>();
                // With zero legs the loop does not run, and every tree output is set empty. For
                // example, with target path {0} and two legs, the leg-0 stations go to {0;0} and
                // the leg-1 stations go to {0;1}.
                for (int i = 0; i < r.mPierLegs.Count; i++)
                {
                    // ConvertAll builds a new list that wraps each raw value. AppendRange then
                    // adds it under the leg's branch, and an empty source list still creates that
                    // branch with no items.
                    stations.AppendRange(r.mStations[i].ConvertAll(x => new GH_String(x)), DA.ParameterTargetPath(3).AppendElement(i));
                    edgeBar.AppendRange(r.mEdgeBar[i].ConvertAll(x => new GH_String(x)), DA.ParameterTargetPath(4).AppendElement(i));
                    endBar.AppendRange(r.mEndBar[i].ConvertAll(x => new GH_String(x)), DA.ParameterTargetPath(5).AppendElement(i));
                    barSpacing.AppendRange(r.mBarSpacing[i].ConvertAll(x => new GH_Number(x)), DA.ParameterTargetPath(6).AppendElement(i));
                    reinfPerc.AppendRange(r.mReinfPercent[i].ConvertAll(x => new GH_Number(x)), DA.ParameterTargetPath(7).AppendElement(i));
                    currPerc.AppendRange(r.mCurrPercent[i].ConvertAll(x => new GH_Number(x)), DA.ParameterTargetPath(8).AppendElement(i));
                    edgeLeft.AppendRange(r.mEdgeLeft[i].ConvertAll(x => new GH_Number(x)), DA.ParameterTargetPath(9).AppendElement(i));
                    edgeRight.AppendRange(r.mEdgeRight[i].ConvertAll(x => new GH_Number(x)), DA.ParameterTargetPath(10).AppendElement(i));
                    asLeft.AppendRange(r.mAsLeft[i].ConvertAll(x => new GH_Number(x)), DA.ParameterTargetPath(11).AppendElement(i));
                    asRight.AppendRange(r.mAsRight[i].ConvertAll(x => new GH_Number(x)), DA.ParameterTargetPath(12).AppendElement(i));
                    shearAv.AppendRange(r.mShearAv[i].ConvertAll(x => new GH_Number(x)), DA.ParameterTargetPath(13).AppendElement(i));
                    // Error and warning messages follow the same per-leg branching as the design
                    // values, so a message branch lines up with the design values at the same
                    // path.
                    err.AppendRange(r.mErrMsg[i].ConvertAll(x => new GH_String(x)), DA.ParameterTargetPath(14).AppendElement(i));
                    warn.AppendRange(r.mWarnMsg[i].ConvertAll(x => new GH_String(x)), DA.ParameterTargetPath(15).AppendElement(i));
                }
                // The trees are assigned only after the loop, so each output receives every leg
                // branch in a single call.
                DA.SetDataTree(3, stations);
                DA.SetDataTree(4, edgeBar);
                DA.SetDataTree(5, endBar);
                DA.SetDataTree(6, barSpacing);
                DA.SetDataTree(7, reinfPerc);
                DA.SetDataTree(8, currPerc);
                DA.SetDataTree(9, edgeLeft);
                DA.SetDataTree(10, edgeRight);
                DA.SetDataTree(11, asLeft);
                DA.SetDataTree(12, asRight);
                DA.SetDataTree(13, shearAv);
                DA.SetDataTree(14, err);
                // The output index passed here must match both the index used for
                // ParameterTargetPath in the loop and the order of registration.
                DA.SetDataTree(15, warn);
            }
        }

        /// <summary>
        /// Write defers to the base, so the component persists no state of its own.
        /// </summary>
        public override bool Write(GH_IO.Serialization.GH_IWriter writer) { return base.Write(writer); }
        /// <summary>
        /// This GUID ties saved definitions to the component, so it must stay unchanged.
        /// </summary>
        public override Guid ComponentGuid => new Guid("{0D27F4C2-65BF-4C96-82B6-5F9CB887C4E6}");
        protected override System.Drawing.Bitmap Icon => Properties.Resources.acWall;

    }

}
