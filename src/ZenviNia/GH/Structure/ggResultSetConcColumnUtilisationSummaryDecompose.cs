/*
 * Splits a concrete-column design utilisation summary result set into separate Grasshopper
 * outputs. The input wrapper's Value holds parallel collections indexed by element position.
 * Element IDs, design sections and the Check/Design option go straight out as flat lists. Each
 * per-element nested list (locations, PMM and shear combos, areas, ratios, errors and warnings) is
 * copied into its own data tree with one branch per element, so branch i of every tree lines up
 * with item i of the ID list. Nothing is computed; values are only reshaped and wrapped as
 * GH_Number or GH_String.
 */
using System;
using System.Linq;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using ZenviNia;
using ZenviNia.Structure;
using ZenviNia.Structure.Results;

namespace ZenviNia.GH.Structure
{
    public class ggResultSetConcColumnUtilisationSummaryDecompose : GH_Component
    {
        public ggResultSetConcColumnUtilisationSummaryDecompose()
          : base(valroLix.mPref + "DecomposeResultSetConcColumnDesignSummary", "ggRDCC", "Decompose Concrete Column Design Utilisation Summary Set Results",
                valroLix.mGHCat, valroLix.mGHSubCat + "Verify")
        { }
        /// <summary>
        /// Septenary exposure places the component in the seventh group of its subcategory panel.
        /// </summary>
        public override GH_Exposure Exposure { get { return GH_Exposure.septenary; } }

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            // Item access means one result set is decomposed per solve; a list or tree of sets
            // runs SolveInstance once per item.
            pManager.AddGenericParameter("Result Set", "R", "Utilization Set Results of 1d Concrete Column Elements", GH_ParamAccess.item);
        }

        protected override void RegisterOutputParams(Grasshopper.Kernel.GH_Component.GH_OutputParamManager pManager)
        {
            // Outputs 0 to 2 are flat lists with one entry per element, and outputs 3 to 12 are
            // trees holding each element's per-location or per-message values. These indices must
            // stay in step with the SetDataList and SetDataTree calls in SolveInstance.
            pManager.AddIntegerParameter("Element IDs", "I", "Element IDs", GH_ParamAccess.list);
            pManager.AddTextParameter("Section", "S", "Design Section", GH_ParamAccess.list);
            pManager.AddTextParameter("Check or Design", "O", "This is an array that indicates the design option for each frame object: Check or Design", GH_ParamAccess.list);
            pManager.AddNumberParameter("Location", "L", "This is an array that includes the distance from the I-end of the frame object to the location where the results are reported. [L]", GH_ParamAccess.tree);
            pManager.AddTextParameter("PMM Combo", "PC", "This is an array that includes the name of the design combination for which the controlling PMM ratio or rebar area occurs. A combination name followed by (Sp) indicates that the design loads were obtained by applying special, code-specific multipliers to all or part of the specified design load combination, or that the design was based on the capacity of other objects (or other design locations for the same object).", GH_ParamAccess.tree);
            pManager.AddNumberParameter("PMM Area", "PA", "This is an array that includes the total longitudinal rebar area required for the axial force plus biaxial moment (PMM) design at the specified location. [L2] This item applies only when MyOption = Design).", GH_ParamAccess.tree);
            pManager.AddNumberParameter("PMM Ratio", "RR", "This is an array that includes the axial force plus biaxial moment (PMM) stress ratio at the specified location. This item applies only when MyOption = Check.", GH_ParamAccess.tree);
            pManager.AddTextParameter("VMajor Combo", "VMC", "This is an array that includes the name of the design combination for which the controlling major shear occurs.", GH_ParamAccess.tree);
            pManager.AddNumberParameter("VMajor Area", "VMA", "This is an array that includes the required area of transverse shear reinforcing per unit length along the frame object for major shear at the specified location. [L2/L]", GH_ParamAccess.tree);
            pManager.AddTextParameter("VMinor Combo", "VmC", "This is an array that includes the name of the design combination for which the controlling minor shear occurs.", GH_ParamAccess.tree);
            pManager.AddNumberParameter("VMinor Area", "VmA", "This is an array that includes the required area of transverse shear reinforcing per unit length along the frame object for minor shear at the specified location. [L2/L]", GH_ParamAccess.tree);
            pManager.AddTextParameter("Error Summary", "Ë", "includes the design error messages for the frame object", GH_ParamAccess.tree);
            pManager.AddTextParameter("Error Warning", "W", "includes the design warning messages for the frame object", GH_ParamAccess.tree);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            GH_ResultSetConcColumnUtilisationSummary grs = null;
            // GetData returns false when no usable result set arrives, and every output then stays
            // empty.
            if (DA.GetData(0, ref grs))
            {
                SAPResultsSetConcColumnUtilisationSummary rs = grs.Value;
                // The three flat lists are passed as the result set holds them, so their lengths
                // follow the set rather than being trimmed to mIDs.Count.
                DA.SetDataList(0, rs.mIDs);
                DA.SetDataList(1, rs.mDesignSections);
                DA.SetDataList(2, rs.mMyOption);
                // One tree per nested quantity; each is filled in the loop below and assigned to
                // its output only afterwards.
                Grasshopper.Kernel.Data.GH_Structure<Grasshopper.Kernel.Types.GH_Number> location = new Grasshopper.Kernel.Data.GH_Structure<Grasshopper.Kernel.Types.GH_Number>();
                Grasshopper.Kernel.Data.GH_Structure<Grasshopper.Kernel.Types.GH_String> pmmcombo = new Grasshopper.Kernel.Data.GH_Structure<Grasshopper.Kernel.Types.GH_String>();
                Grasshopper.Kernel.Data.GH_Structure<Grasshopper.Kernel.Types.GH_Number> area = new Grasshopper.Kernel.Data.GH_Structure<Grasshopper.Kernel.Types.GH_Number>();
                Grasshopper.Kernel.Data.GH_Structure<Grasshopper.Kernel.Types.GH_Number> ratio = new Grasshopper.Kernel.Data.GH_Structure<Grasshopper.Kernel.Types.GH_Number>();
                Grasshopper.Kernel.Data.GH_Structure<Grasshopper.Kernel.Types.GH_String> combo = new Grasshopper.Kernel.Data.GH_Structure<Grasshopper.Kernel.Types.GH_String>();
                Grasshopper.Kernel.Data.GH_Structure<Grasshopper.Kernel.Types.GH_Number> areaT = new Grasshopper.Kernel.Data.GH_Structure<Grasshopper.Kernel.Types.GH_Number>();
                Grasshopper.Kernel.Data.GH_Structure<Grasshopper.Kernel.Types.GH_String> combo2 = new Grasshopper.Kernel.Data.GH_Structure<Grasshopper.Kernel.Types.GH_String>();
                Grasshopper.Kernel.Data.GH_Structure<Grasshopper.Kernel.Types.GH_Number> areaT2 = new Grasshopper.Kernel.Data.GH_Structure<Grasshopper.Kernel.Types.GH_Number>();
                Grasshopper.Kernel.Data.GH_Structure<Grasshopper.Kernel.Types.GH_String> errorSummary = new Grasshopper.Kernel.Data.GH_Structure<Grasshopper.Kernel.Types.GH_String>();
                Grasshopper.Kernel.Data.GH_Structure<Grasshopper.Kernel.Types.GH_String> warningSummary = new Grasshopper.Kernel.Data.GH_Structure<Grasshopper.Kernel.Types.GH_String>();
                // Every nested collection is indexed by the ID position, so each must hold at
                // least mIDs.Count entries or the indexing throws. With no IDs the loop is skipped
                // and all ten trees go out empty.
                for (int i = 0; i < rs.mIDs.Count; i++)
                {
                    // Each element's list is converted item by item and appended under a path
                    // built from DA.ParameterTargetPath with the element index added as a last
                    // element. For example, element 2's locations land in a branch whose path ends
                    // in 2.
                    location.AppendRange(rs.mLocation[i].ConvertAll(x => new Grasshopper.Kernel.Types.GH_Number(x)), DA.ParameterTargetPath(2).AppendElement(i));
                    pmmcombo.AppendRange(rs.mPMMCombo[i].ConvertAll(x => new Grasshopper.Kernel.Types.GH_String(x)), DA.ParameterTargetPath(3).AppendElement(i));
                    area.AppendRange(rs.mPMMArea[i].ConvertAll(x => new Grasshopper.Kernel.Types.GH_Number(x)), DA.ParameterTargetPath(4).AppendElement(i));
                    ratio.AppendRange(rs.mPMMRatio[i].ConvertAll(x => new Grasshopper.Kernel.Types.GH_Number(x)), DA.ParameterTargetPath(5).AppendElement(i));
                    combo.AppendRange(rs.mVMajorCombo[i].ConvertAll(x => new Grasshopper.Kernel.Types.GH_String(x)), DA.ParameterTargetPath(6).AppendElement(i));
                    areaT.AppendRange(rs.mAVMajor[i].ConvertAll(x => new Grasshopper.Kernel.Types.GH_Number(x)), DA.ParameterTargetPath(7).AppendElement(i));
                    combo2.AppendRange(rs.mVMinorCombo[i].ConvertAll(x => new Grasshopper.Kernel.Types.GH_String(x)), DA.ParameterTargetPath(8).AppendElement(i));
                    areaT2.AppendRange(rs.mAVMinor[i].ConvertAll(x => new Grasshopper.Kernel.Types.GH_Number(x)), DA.ParameterTargetPath(9).AppendElement(i));
                    // Error and warning messages are stored per element as lists of strings, so an
                    // element can carry several messages or none.
                    errorSummary.AppendRange(rs.mErrorSummary[i].ConvertAll(x => new Grasshopper.Kernel.Types.GH_String(x)), DA.ParameterTargetPath(10).AppendElement(i));
                    warningSummary.AppendRange(rs.mWarningSummary[i].ConvertAll(x => new Grasshopper.Kernel.Types.GH_String(x)), DA.ParameterTargetPath(11).AppendElement(i));
                }
                // The trees are assigned only after the loop has filled all of them, going to
                // outputs 3 through 12 in registration order.
                DA.SetDataTree(3, location);
                DA.SetDataTree(4, pmmcombo);
                DA.SetDataTree(5, area);
                DA.SetDataTree(6, ratio);
                DA.SetDataTree(7, combo);
                DA.SetDataTree(8, areaT);
                DA.SetDataTree(9, combo2);
                DA.SetDataTree(10, areaT2);
                DA.SetDataTree(11, errorSummary);
                DA.SetDataTree(12, warningSummary);
            }
        }

        /// <summary>
        /// Only the base component state is written, so no settings of this component's own are
        /// stored in saved files.
        /// </summary>
        public override bool Write(GH_IO.Serialization.GH_IWriter writer)
        {
            return base.Write(writer);
        }

        /// <summary>
        /// Grasshopper identifies this component in saved definitions by this Guid, so changing it
        /// would stop existing files from finding it.
        /// </summary>
        public override Guid ComponentGuid
        {
            get { return new Guid("a64c0092-e464-45e5-9489-8c787e0a56cf"); }
        }

        /// <summary>
        /// Uses the shared BeamAttribute resource image as the toolbar icon.
        /// </summary>
        protected override System.Drawing.Bitmap Icon => Properties.Resources.BeamAttribute;
    }
}
