/*
 * Grasshopper component that unpacks a GH_ResultSetConcBeamUtilisationSummary into 23 outputs: the
 * element ID list and 22 data trees. Each tree gets one branch per element, at that output's
 * target path extended by the element's position. Branch i of every tree therefore lines up with
 * entry i of the ID list. Every per-element list in the result set is indexed by that same
 * position and must have at least mIDs.Count entries, or the indexing throws. The class keeps no
 * fields between solves.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;

using Grasshopper;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Data;
using Grasshopper.Kernel.Types;
using Grasshopper.Kernel.Parameters;
using Grasshopper.Kernel.Attributes;
using Grasshopper.GUI;
using Grasshopper.GUI.Canvas;
using Grasshopper.Kernel.Special;

using Rhino;
using Rhino.DocObjects;
using Rhino.Geometry;
using Rhino.UI;

using ZenviNia.Structure;

namespace ZenviNia.GH.Structure
{
    public class ggResultSetConcBeamUtilisationSummaryDecompose_OBSOLETE : GH_Component
    {
        /// <summary>
        /// Builds the display name from valroLix.mPref and places the component under the
        /// valroLix.mGHCat category, in the subcategory valroLix.mGHSubCat with "Verify" appended.
        /// </summary>
        public ggResultSetConcBeamUtilisationSummaryDecompose_OBSOLETE() : base(valroLix.mPref + "DecomposeResultSetConcBeamDesignSummary", "ggRDCB", 
            "Decompose Concrete Beam Design Utilisation Summary set results", valroLix.mGHCat, valroLix.mGHSubCat + "Verify") { }
        /// <summary>
        /// Hidden exposure keeps the component off the toolbar, while definitions that already
        /// contain it still load and run.
        /// </summary>
        public override GH_Exposure Exposure => GH_Exposure.hidden;
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            // Item access means each solve handles one result set. A list or tree of sets on this
            // input makes Grasshopper run SolveInstance once per set.
            pManager.AddGenericParameter("Result Set", "R", "Set Results of 1d Elements", GH_ParamAccess.item);
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            // List access: the IDs are written flat, in the result set's order, and position i
            // here matches the branch ending in i in every tree output.
            pManager.AddIntegerParameter("Element IDs", "I", "Element IDs", GH_ParamAccess.list);
            // Tree outputs, from here through the combo and area outputs, are filled by the first
            // loop, one branch per element.
            pManager.AddNumberParameter("Location", "L", "The distance from the I-end of the frame object to the location where the results are reported", GH_ParamAccess.tree);
            pManager.AddTextParameter("Top Combo", "TC", "This is an array that includes the name of the design combination for which the controlling top longitudinal rebar area for flexure occurs. A combination name followed by (Sp) indicates that the design loads were obtained by applying special, code-specific multipliers to all or part of the specified design load combination, or that the design was based on the capacity of other objects (or other design locations for the same object).", GH_ParamAccess.tree);
            pManager.AddNumberParameter("Top Area", "TA", "This is an array that includes the total top longitudinal rebar area required for the flexure at the specified location. It does not include the area of steel required for torsion. [L2]", GH_ParamAccess.tree);
            pManager.AddTextParameter("Bot Combo", "BC", "This is an array that includes the name of the design combination for which the controlling bottom longitudinal rebar area for flexure occurs. A combination name followed by (Sp) indicates that the design loads were obtained by applying special, code-specific, multipliers to all or part of the specified design load combination, or that the design was based on the capacity of other objects (or other design locations for the same object). ", GH_ParamAccess.tree);
            pManager.AddNumberParameter("Bot Area", "TA", "This is an array that includes the total bottom longitudinal rebar area required for the flexure at the specified location. It does not include the area of steel required for torsion. [L2]", GH_ParamAccess.tree);
            pManager.AddTextParameter("VMajor Combo", "VC", "This is an array that includes the name of the design combination for which the controlling shear occurs. A combination name followed by (Sp) indicates that the design loads were obtained by applying special, code-specific, multipliers to all or part of the specified design load combination, or that the design was based on the capacity of other objects (or other design locations for the same object).", GH_ParamAccess.tree);
            pManager.AddNumberParameter("VMajor Area", "VA", "This is an array that includes the required area of transverse shear reinforcing per unit length along the frame object for shear at the specified location. [L2/L]", GH_ParamAccess.tree);
            pManager.AddTextParameter("TL Combo", "TLC", "This is an array that includes the name of the design combination for which the controlling longitudinal rebar area for torsion occurs. A combination name followed by (Sp) indicates that the design loads were obtained by applying special, code-specific, multipliers to all or part of the specified design load combination, or that the design was based on the capacity of other objects (or other design locations for the same object). ", GH_ParamAccess.tree);
            pManager.AddNumberParameter("TL Area", "TLA", "This is an array that includes the total longitudinal rebar area required for torsion. [L2]", GH_ParamAccess.tree);
            pManager.AddTextParameter("TT Combo", "TTC", "This is an array that includes the name of the design combination for which the controlling transverse reinforcing for torsion occurs. A combination name followed by (Sp) indicates that the design loads were obtained by applying special, code-specific, multipliers to all or part of the specified design load combination, or that the design was based on the capacity of other objects (or other design locations for the same object).", GH_ParamAccess.tree);
            pManager.AddNumberParameter("TT Area", "TTA", "This is an array that includes the required area of transverse torsional shear reinforcing per unit length along the frame object for torsion at the specified location. [L2/L] ", GH_ParamAccess.tree);
            // Outputs 12 to 22 (required, minimum and provided areas, then error and warning text)
            // are filled by the second loop in the same branch layout.
            pManager.AddNumberParameter("Top Area Req", "TR", "Top Reinforcement Area Required", GH_ParamAccess.tree);
            pManager.AddNumberParameter("Top Area Min", "TM", "Top Reinforcement Minimum Area Required", GH_ParamAccess.tree);
            pManager.AddNumberParameter("Top Area Provided", "TR", "Top Reinforcement Area Provided", GH_ParamAccess.tree);
            pManager.AddNumberParameter("Bot Area Req", "BR", "Bottom Reinforcement Area Required", GH_ParamAccess.tree);
            pManager.AddNumberParameter("Bot Area Min", "BM", "Bottom Reinforcement Minimum Area Required", GH_ParamAccess.tree);
            pManager.AddNumberParameter("Bot Area Provided", "BP", "Bottom Reinforcement Area Provided", GH_ParamAccess.tree);
            pManager.AddNumberParameter("VMajor Area Req", "VR", "VMajor Reinforcement Area Required", GH_ParamAccess.tree);
            pManager.AddNumberParameter("VMajor Area Min", "VM", "VMajor Reinforcement Minimum Area Required", GH_ParamAccess.tree);
            pManager.AddNumberParameter("VMajor Area Provided", "VP", "VMajor Reinforcement Area Provided", GH_ParamAccess.tree);
            // Errors and warnings are registered in this order, so errors occupy index 21 and
            // warnings index 22; the SetDataTree calls below rely on that order.
            pManager.AddTextParameter("Error Summary", "Ë", "includes the design error messages for the frame object", GH_ParamAccess.tree);
            pManager.AddTextParameter("Error Warning", "W", "includes the design warning messages for the frame object", GH_ParamAccess.tree);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            GH_ResultSetConcBeamUtilisationSummary gh = null;
            // If no result set can be read, every output is left unset.
            if (DA.GetData(0, ref gh))
            {
                // res holds parallel per-element lists. mIDs sets the element count, and each
                // other field's entry at a given position holds that element's list of values.
                ZenviNia.Structure.Results.SAPResultsSetConcBeamUtilisationSummary res = gh.Value;
                // The ID list is written unchanged, so its order sets the branch order for all
                // trees.
                DA.SetDataList(0, res.mIDs);
                // These eleven trees feed outputs 1 to 11 and are all filled in the same loop, so
                // their branches stay aligned.
                GH_Structure<GH_Number> dataLocation = new GH_Structure<GH_Number>();
                GH_Structure<GH_String> dataTopCombo = new GH_Structure<GH_String>();
                GH_Structure<GH_Number> dataTopArea = new GH_Structure<GH_Number>();
                GH_Structure<GH_String> dataBotCombo = new GH_Structure<GH_String>();
                GH_Structure<GH_Number> dataBotArea = new GH_Structure<GH_Number>();
                GH_Structure<GH_String> dataVmajorCombo = new GH_Structure<GH_String>();
                GH_Structure<GH_Number> dataVmajorArea = new GH_Structure<GH_Number>();
                GH_Structure<GH_String> dataTLCombo = new GH_Structure<GH_String>();
                GH_Structure<GH_Number> dataTLArea = new GH_Structure<GH_Number>();
                GH_Structure<GH_String> dataTTCombo = new GH_Structure<GH_String>();
                GH_Structure<GH_Number> dataTTArea = new GH_Structure<GH_Number>();
                // Each iteration adds one branch to every tree, at the output's target path with
                // icase appended. For example, with three elements and a target path of {0}, each
                // tree gets branches {0;0}, {0;1} and {0;2}. An element whose list is empty still
                // gets a branch, but it holds no items.
                for (int icase = 0; icase < res.mIDs.Count; icase++)
                {
                    // ConvertAll wraps each double in a new GH_Number. ParameterTargetPath depends
                    // on the input item being solved, so appending icase to it keeps branches from
                    // different result sets in separate sub-paths when several sets are solved.
                    dataLocation.AppendRange(res.mLocation[icase].ConvertAll(x => new GH_Number(x)),DA.ParameterTargetPath(1).AppendElement(icase));
                    dataTopCombo.AppendRange(res.mTopCombo[icase].ConvertAll(x => new GH_String(x)),DA.ParameterTargetPath(2).AppendElement(icase));
                    dataTopArea.AppendRange(res.mTopArea[icase].ConvertAll(x => new GH_Number(x)),DA.ParameterTargetPath(3).AppendElement(icase));
                    dataBotCombo.AppendRange(res.mBotCombo[icase].ConvertAll(x => new GH_String(x)),DA.ParameterTargetPath(4).AppendElement(icase));
                    dataBotArea.AppendRange(res.mBotArea[icase].ConvertAll(x => new GH_Number(x)),DA.ParameterTargetPath(5).AppendElement(icase));
                    dataVmajorCombo.AppendRange(res.mVmajorCombo[icase].ConvertAll(x => new GH_String(x)),DA.ParameterTargetPath(6).AppendElement(icase));
                    dataVmajorArea.AppendRange(res.mVmajorArea[icase].ConvertAll(x => new GH_Number(x)),DA.ParameterTargetPath(7).AppendElement(icase));
                    dataTLCombo.AppendRange(res.mTLCombo[icase].ConvertAll(x => new GH_String(x)),DA.ParameterTargetPath(8).AppendElement(icase));
                    dataTLArea.AppendRange(res.mTLArea[icase].ConvertAll(x => new GH_Number(x)),DA.ParameterTargetPath(9).AppendElement(icase));
                    dataTTCombo.AppendRange(res.mTTCombo[icase].ConvertAll(x => new GH_String(x)),DA.ParameterTargetPath(10).AppendElement(icase));
                    dataTTArea.AppendRange(res.mTTArea[icase].ConvertAll(x => new GH_Number(x)),DA.ParameterTargetPath(11).AppendElement(icase));
                }
                // Each tree is handed over only after the loop, once it holds every element's
                // branch.
                DA.SetDataTree(1, dataLocation);
                DA.SetDataTree(2, dataTopCombo);
                DA.SetDataTree(3, dataTopArea);
                DA.SetDataTree(4, dataBotCombo);
                DA.SetDataTree(5, dataBotArea);
                DA.SetDataTree(6, dataVmajorCombo);
                DA.SetDataTree(7, dataVmajorArea);
                DA.SetDataTree(8, dataTLCombo);
                DA.SetDataTree(9, dataTLArea);
                DA.SetDataTree(10, dataTTCombo);
                DA.SetDataTree(11, dataTTArea);
                // A second batch of eleven trees, for outputs 12 to 22, built the same way as the
                // first batch.
                GH_Structure<GH_Number> dataTopAreaReq = new GH_Structure<GH_Number>();
                GH_Structure<GH_Number> dataTopAreaMin = new GH_Structure<GH_Number>();
                GH_Structure<GH_Number> dataTopAreaProvided = new GH_Structure<GH_Number>();
                GH_Structure<GH_Number> dataBotAreaReq = new GH_Structure<GH_Number>();
                GH_Structure<GH_Number> dataBotAreaMin = new GH_Structure<GH_Number>();
                GH_Structure<GH_Number> dataBotAreaProvided = new GH_Structure<GH_Number>();
                GH_Structure<GH_Number> dataVmajorAreaReq = new GH_Structure<GH_Number>();
                GH_Structure<GH_Number> dataVmajorAreaMin = new GH_Structure<GH_Number>();
                GH_Structure<GH_Number> dataVmajorAreaProvided = new GH_Structure<GH_Number>();
                GH_Structure<GH_String> dataErrorSummary = new GH_Structure<GH_String>();
                GH_Structure<GH_String> dataWarningSummary = new GH_Structure<GH_String>();
                // The error and warning target paths are fetched once, outside the loop.
                // GH_Path.AppendElement returns a new path without changing pe or pw, so reusing
                // them gives the same paths as fetching them inside the loop.
                GH_Path pe = DA.ParameterTargetPath(21), pw = DA.ParameterTargetPath(22);
                // Runs over the same index range as the first loop, so branch positions match
                // across all 22 trees.
                for (int icase = 0; icase < res.mIDs.Count; icase++)
                {
                    dataTopAreaReq.AppendRange(res.mTopAreaReq[icase].ConvertAll(x => new GH_Number(x)),DA.ParameterTargetPath(12).AppendElement(icase));
                    dataTopAreaMin.AppendRange(res.mTopAreaMin[icase].ConvertAll(x => new GH_Number(x)),DA.ParameterTargetPath(13).AppendElement(icase));
                    dataTopAreaProvided.AppendRange(res.mTopAreaProvided[icase].ConvertAll(x => new GH_Number(x)),DA.ParameterTargetPath(14).AppendElement(icase));
                    dataBotAreaReq.AppendRange(res.mBotAreaReq[icase].ConvertAll(x => new GH_Number(x)),DA.ParameterTargetPath(15).AppendElement(icase));
                    dataBotAreaMin.AppendRange(res.mBotAreaMin[icase].ConvertAll(x => new GH_Number(x)),DA.ParameterTargetPath(16).AppendElement(icase));
                    dataBotAreaProvided.AppendRange(res.mBotAreaProvided[icase].ConvertAll(x => new GH_Number(x)),DA.ParameterTargetPath(17).AppendElement(icase));
                    dataVmajorAreaReq.AppendRange(res.mVmajorAreaReq[icase].ConvertAll(x => new GH_Number(x)),DA.ParameterTargetPath(18).AppendElement(icase));
                    dataVmajorAreaMin.AppendRange(res.mVmajorAreaMin[icase].ConvertAll(x => new GH_Number(x)),DA.ParameterTargetPath(19).AppendElement(icase));
                    dataVmajorAreaProvided.AppendRange(res.mVmajorAreaProvided[icase].ConvertAll(x => new GH_Number(x)),DA.ParameterTargetPath(20).AppendElement(icase));
                    // Warnings are appended before errors here. Each goes into its own tree, so
                    // this order has no effect on the output.
                    dataWarningSummary.AppendRange(res.mWarningSummary[icase].ConvertAll(x => new GH_String(x)), pw.AppendElement(icase));
                    dataErrorSummary.AppendRange(res.mErrorSummary[icase].ConvertAll(x => new GH_String(x)), pe.AppendElement(icase));
                }
                DA.SetDataTree(12, dataTopAreaReq);
                DA.SetDataTree(13, dataTopAreaMin);
                DA.SetDataTree(14, dataTopAreaProvided);
                DA.SetDataTree(15, dataBotAreaReq);
                DA.SetDataTree(16, dataBotAreaMin);
                DA.SetDataTree(17, dataBotAreaProvided);
                DA.SetDataTree(18, dataVmajorAreaReq);
                DA.SetDataTree(19, dataVmajorAreaMin);
                DA.SetDataTree(20, dataVmajorAreaProvided);
                // Error text goes to output 21 and warnings to output 22, matching pe and pw and
                // the registration order.
                DA.SetDataTree(21, dataErrorSummary);
                DA.SetDataTree(22, dataWarningSummary);
            }
        }
        /// <summary>
        /// Defers entirely to the base class; the component writes no extra data of its own.
        /// </summary>
        public override bool Write(GH_IO.Serialization.GH_IWriter writer)
        {
            return base.Write(writer);
        }

        /// <summary>
        /// The GUID links saved definitions to this component; changing it stops existing files
        /// from finding it.
        /// </summary>
        public override Guid ComponentGuid => new Guid("{8E0A60C0-4B14-46E5-8C79-6F3EEE062415}");
        protected override System.Drawing.Bitmap Icon => ZenviNia.Properties.Resources.BeamAttribute;
    }
}
