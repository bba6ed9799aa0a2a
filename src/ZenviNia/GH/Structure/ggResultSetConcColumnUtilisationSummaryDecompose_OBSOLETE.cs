/*
 * Decomposes the same concrete-column utilisation summary result set as
 * ggResultSetConcColumnUtilisationSummaryDecompose, but without a design section output. Its
 * outputs are the IDs and the Check/Design option as flat lists, followed by ten trees. Each tree
 * gets one branch per element, indexed like the ID list, and values are converted to GH_Number or
 * GH_String without any calculation. The component shares its display name and nickname with that
 * decomposer but has its own Guid, so definitions that reference this Guid resolve to this class.
 */
using System;
using System.Linq;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using ZenviNia;
using ZenviNia.Structure;
using ZenviNia.Structure.Results;
//OBSOLETED
namespace ZenviNia.GH.Structure
{
    public class ggResultSetConcColumnUtilisationSummaryDecompose_OBSOLETE : GH_Component
    {
        /// <summary>
        /// The name and nickname match ggResultSetConcColumnUtilisationSummaryDecompose; only the
        /// Guid tells the two apart.
        /// </summary>
        public ggResultSetConcColumnUtilisationSummaryDecompose_OBSOLETE()
          : base(valroLix.mPref + "DecomposeResultSetConcColumnDesignSummary", "ggRDCC", "Decompose Concrete Column Design Utilisation Summary Set Results",
                valroLix.mGHCat, valroLix.mGHSubCat + "Verify")
        { }
        /// <summary>
        /// Hidden exposure keeps the component off the toolbar, while Grasshopper can still create
        /// it from its Guid when a saved definition refers to it.
        /// </summary>
        public override GH_Exposure Exposure { get { return GH_Exposure.hidden; } }

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            // One result set per solve, of the same wrapper type the other decomposer expects.
            pManager.AddGenericParameter("Result Set", "R", "Utilization Set Results of 1d Concrete Column Elements", GH_ParamAccess.item);
        }

        protected override void RegisterOutputParams(Grasshopper.Kernel.GH_Component.GH_OutputParamManager pManager)
        {
            // Twelve outputs numbered 0 to 11: two flat lists, then ten trees. Without a section
            // output, each tree's index is one lower than in the other decomposer, and the
            // SetDataTree calls in SolveInstance rely on this order.
            pManager.AddIntegerParameter("Element IDs", "I", "Element IDs", GH_ParamAccess.list);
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
            // The outputs stay empty when no result set can be read.
            if (DA.GetData(0, ref grs))
            {
                SAPResultsSetConcColumnUtilisationSummary rs = grs.Value;
                // IDs and options go out exactly as the result set holds them; the design sections
                // in the same set are not output by this component.
                DA.SetDataList(0, rs.mIDs);
                DA.SetDataList(1, rs.mMyOption);
                // The ten trees mirror the ten nested collections of the result set and are filled
                // element by element below.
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
                // Each nested collection is read at every ID position, so all of them need at
                // least mIDs.Count entries. An empty ID list skips the loop and leaves every tree
                // empty.
                for (int i = 0; i < rs.mIDs.Count; i++)
                {
                    // Branch paths come from DA.ParameterTargetPath with the element index
                    // appended. Here the index passed for each tree equals the output it is later
                    // assigned to. For example, with three elements each tree ends up with
                    // branches ending in 0, 1 and 2.
                    location.AppendRange(rs.mLocation[i].ConvertAll(x => new Grasshopper.Kernel.Types.GH_Number(x)), DA.ParameterTargetPath(2).AppendElement(i));
                    pmmcombo.AppendRange(rs.mPMMCombo[i].ConvertAll(x => new Grasshopper.Kernel.Types.GH_String(x)), DA.ParameterTargetPath(3).AppendElement(i));
                    area.AppendRange(rs.mPMMArea[i].ConvertAll(x => new Grasshopper.Kernel.Types.GH_Number(x)), DA.ParameterTargetPath(4).AppendElement(i));
                    ratio.AppendRange(rs.mPMMRatio[i].ConvertAll(x => new Grasshopper.Kernel.Types.GH_Number(x)), DA.ParameterTargetPath(5).AppendElement(i));
                    combo.AppendRange(rs.mVMajorCombo[i].ConvertAll(x => new Grasshopper.Kernel.Types.GH_String(x)), DA.ParameterTargetPath(6).AppendElement(i));
                    areaT.AppendRange(rs.mAVMajor[i].ConvertAll(x => new Grasshopper.Kernel.Types.GH_Number(x)), DA.ParameterTargetPath(7).AppendElement(i));
                    combo2.AppendRange(rs.mVMinorCombo[i].ConvertAll(x => new Grasshopper.Kernel.Types.GH_String(x)), DA.ParameterTargetPath(8).AppendElement(i));
                    areaT2.AppendRange(rs.mAVMinor[i].ConvertAll(x => new Grasshopper.Kernel.Types.GH_Number(x)), DA.ParameterTargetPath(9).AppendElement(i));
                    errorSummary.AppendRange(rs.mErrorSummary[i].ConvertAll(x => new Grasshopper.Kernel.Types.GH_String(x)), DA.ParameterTargetPath(10).AppendElement(i));
                    warningSummary.AppendRange(rs.mWarningSummary[i].ConvertAll(x => new Grasshopper.Kernel.Types.GH_String(x)), DA.ParameterTargetPath(11).AppendElement(i));
                }
                // Assigned to outputs 2 through 11, the same indices used to build their branch
                // paths.
                DA.SetDataTree(2, location);
                DA.SetDataTree(3, pmmcombo);
                DA.SetDataTree(4, area);
                DA.SetDataTree(5, ratio);
                DA.SetDataTree(6, combo);
                DA.SetDataTree(7, areaT);
                DA.SetDataTree(8, combo2);
                DA.SetDataTree(9, areaT2);
                DA.SetDataTree(10, errorSummary);
                DA.SetDataTree(11, warningSummary);
            }
        }

        /// <summary>
        /// Only the base component state is written; nothing extra is stored.
        /// </summary>
        public override bool Write(GH_IO.Serialization.GH_IWriter writer)
        {
            return base.Write(writer);
        }

        /// <summary>
        /// This Guid differs from that of ggResultSetConcColumnUtilisationSummaryDecompose, so both
        /// components can be loaded side by side and each saved reference finds its own class.
        /// </summary>
        public override Guid ComponentGuid
        {
            get { return new Guid("{9E1F0A30-EC7D-4FAE-ABF0-1A1399516821}"); }
        }

        /// <summary>
        /// Shares the BeamAttribute resource image with the other decomposer.
        /// </summary>
        protected override System.Drawing.Bitmap Icon => Properties.Resources.BeamAttribute;
    }
}
