/*
 * Unpacks a concrete beam utilisation summary result set, received as one generic input, into 24
 * Grasshopper outputs. Element IDs and design sections go out as flat lists. Every other
 * per-element quantity goes out as a data tree with one branch per element: report stations,
 * governing combination names, rebar areas, required, minimum and provided areas, and error and
 * warning messages. SolveInstance builds these trees in two passes over the element index, each
 * time appending element i's inner list under a path ending in i. It then hands each tree to an
 * output by position, so its indices depend on the order in which RegisterOutputParams adds the
 * parameters.
 */
using System;
using System.Linq;

using Grasshopper.Kernel;
using Grasshopper.Kernel.Data;
using Grasshopper.Kernel.Types;
using RH = Rhino.Geometry;

using ZenviNia.Structure.Results;

namespace ZenviNia.GH.Structure {
    /// <summary>
    /// GH component decomposing a concrete beam design summary result set
    /// </summary>
    public class ggResultSetConcBeamUtilisationSummaryDecompose : GH_Component {
        /// <summary>
        /// Registers the component under the "Verify" subcategory, with the category and name
        /// prefix taken from valroLix. The nickname "ggRDCB" is what appears on the canvas.
        /// </summary>
        public ggResultSetConcBeamUtilisationSummaryDecompose(): base(valroLix.mPref + "DecomposeResultSetConcBeamDesignSummary", "ggRDCB", "Decompose Concrete Beam Design Utilisation Summary set results", valroLix.mGHCat, valroLix.mGHSubCat + "Verify") { }
        /// <summary>
        /// Septenary puts the component in the seventh exposure group of the Verify subcategory
        /// panel, so it is drawn apart from lower-level groups.
        /// </summary>
        public override GH_Exposure Exposure { get { return GH_Exposure.septenary; } }
        /// <summary>
        /// The single input is generic, so any data can be wired in, but SolveInstance only
        /// continues when Grasshopper can read it as a GH_ResultSetConcBeamUtilisationSummary. Item
        /// access means one solve runs per incoming result set; a list of three sets gives three
        /// iterations.
        /// </summary>
        protected override void RegisterInputParams(GH_InputParamManager pManager) {
            pManager.AddGenericParameter("Result Set", "R", "Set Results of 1d Elements", GH_ParamAccess.item);
        }
        /// <summary>
        /// Output positions come from the order of these calls: Element IDs is 0, Section 1,
        /// Location 2, and so on up to Error Warning at 23. SolveInstance writes by these numbers,
        /// so inserting or moving a parameter here shifts every later index and routes data to the
        /// wrong output.
        /// </summary>
        protected override void RegisterOutputParams(GH_OutputParamManager pManager) {
            // List access fits here because the result set holds one ID and one design section per
            // element, and both are passed through unchanged.
            pManager.AddIntegerParameter("Element IDs", "I", "Element IDs", GH_ParamAccess.list);
            pManager.AddTextParameter("Section", "S", "Design Section", GH_ParamAccess.list);
            // Tree access gives each element its own branch of stations; an element reported at
            // three stations yields a branch of three numbers.
            pManager.AddNumberParameter("Location", "L", "The distance from the I-end of the frame object to the location where the results are reported", GH_ParamAccess.tree);

            // Each Combo output is followed by the Area output it pairs with, and both are filled
            // from the same element index in the first pass of SolveInstance.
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

            // These nine Req, Min and Provided outputs, and the two message outputs after them,
            // are filled in the second pass of SolveInstance, not the first.
            pManager.AddNumberParameter("Top Area Req", "TR", "Top Reinforcement Area Required", GH_ParamAccess.tree);
            pManager.AddNumberParameter("Top Area Min", "TM", "Top Reinforcement Minimum Area Required", GH_ParamAccess.tree);
            pManager.AddNumberParameter("Top Area Provided", "TR", "Top Reinforcement Area Provided", GH_ParamAccess.tree);

            pManager.AddNumberParameter("Bot Area Req", "BR", "Bottom Reinforcement Area Required", GH_ParamAccess.tree);
            pManager.AddNumberParameter("Bot Area Min", "BM", "Bottom Reinforcement Minimum Area Required", GH_ParamAccess.tree);
            pManager.AddNumberParameter("Bot Area Provided", "BP", "Bottom Reinforcement Area Provided", GH_ParamAccess.tree);


            pManager.AddNumberParameter("VMajor Area Req", "VR", "VMajor Reinforcement Area Required", GH_ParamAccess.tree);
            pManager.AddNumberParameter("VMajor Area Min", "VM", "VMajor Reinforcement Minimum Area Required", GH_ParamAccess.tree);
            pManager.AddNumberParameter("VMajor Area Provided", "VP", "VMajor Reinforcement Area Provided", GH_ParamAccess.tree);


            // Messages are text trees, so an element with several messages gets several strings in
            // its branch.
            pManager.AddTextParameter("Error Summary", "Ë", "includes the design error messages for the frame object", GH_ParamAccess.tree);
            pManager.AddTextParameter("Error Warning", "W", "includes the design warning messages for the frame object", GH_ParamAccess.tree);
        }
        /// <summary>
        /// Reads the result set, sends the two flat lists, then fills and sends eleven trees in a
        /// first loop and eleven more in a second loop, all keyed by element position.
        /// </summary>
        protected override void SolveInstance(IGH_DataAccess DA) {
            GH_ResultSetConcBeamUtilisationSummary goo = null;
            // When no value can be read from the input, the method returns without setting
            // anything, and every output stays empty for this iteration.
            if (DA.GetData(0, ref goo)) {
                // res stores parallel per-element collections. Every collection read in the loops
                // must have at least mIDs.Count entries, because each is indexed by i up to that
                // count; a shorter one throws an out-of-range exception.
                SAPResultsSetConcBeamUtilisationSummary res = goo.Value;
                DA.SetDataList(0, res.mIDs);
                DA.SetDataList(1, res.mDesignSections);
                // These structures, built up per element, become the tree outputs for the station
                // and combo/area pairs.
                GH_Structure<GH_Number> ghTS = new GH_Structure<GH_Number>();
                GH_Structure<GH_String> ghTTc = new GH_Structure<GH_String>();
                GH_Structure<GH_Number> ghTTa = new GH_Structure<GH_Number>();
                GH_Structure<GH_String> ghBBc = new GH_Structure<GH_String>();
                GH_Structure<GH_Number> ghBBa = new GH_Structure<GH_Number>();
                GH_Structure<GH_String> ghVVc = new GH_Structure<GH_String>();
                GH_Structure<GH_Number> ghVVa = new GH_Structure<GH_Number>();
                GH_Structure<GH_String> ghTLc = new GH_Structure<GH_String>();
                GH_Structure<GH_Number> ghTLa = new GH_Structure<GH_Number>();
                GH_Structure<GH_String> ghTTc2 = new GH_Structure<GH_String>();
                GH_Structure<GH_Number> ghTTa2 = new GH_Structure<GH_Number>();
                GH_Structure<GH_Number> ghTTreq = new GH_Structure<GH_Number>();
                GH_Structure<GH_Number> ghTTmin = new GH_Structure<GH_Number>();
                GH_Structure<GH_Number> ghTTova = new GH_Structure<GH_Number>();
                GH_Structure<GH_Number> ghBBreq = new GH_Structure<GH_Number>();
                GH_Structure<GH_Number> ghBBmin = new GH_Structure<GH_Number>();
                GH_Structure<GH_Number> ghBBova = new GH_Structure<GH_Number>();
                GH_Structure<GH_Number> ghVVreq = new GH_Structure<GH_Number>();
                GH_Structure<GH_Number> ghVVmin = new GH_Structure<GH_Number>();
                GH_Structure<GH_Number> ghVVova = new GH_Structure<GH_Number>();
                GH_Structure<GH_String> ghErrS = new GH_Structure<GH_String>();
                GH_Structure<GH_String> ghErrW = new GH_Structure<GH_String>();
                // mIDs.Count drives both loops. With zero elements both loops are skipped, and
                // every tree output receives an empty tree. For element i = 2 with a target path
                // of {0}, the values go into branch {0;2}. This keeps each element in its own
                // branch while keeping the iteration prefix when several result sets are solved.
                for (int i = 0; i < res.mIDs.Count; i++) {
                    // ConvertAll builds a new list wrapping each value as GH_Number, so the tree
                    // holds its own goo list rather than the result set's list.
                    ghTS.AppendRange(res.mLocation[i].ConvertAll<GH_Number>(x => new GH_Number(x)), DA.ParameterTargetPath(1).AppendElement(i));
                    ghTTc.AppendRange(res.mTopCombo[i].ConvertAll<GH_String>(x => new GH_String(x)), DA.ParameterTargetPath(2).AppendElement(i));
                    ghTTa.AppendRange(res.mTopArea[i].ConvertAll<GH_Number>(x => new GH_Number(x)), DA.ParameterTargetPath(3).AppendElement(i));
                    ghBBc.AppendRange(res.mBotCombo[i].ConvertAll<GH_String>(x => new GH_String(x)), DA.ParameterTargetPath(4).AppendElement(i));
                    ghBBa.AppendRange(res.mBotArea[i].ConvertAll<GH_Number>(x => new GH_Number(x)), DA.ParameterTargetPath(5).AppendElement(i));
                    ghVVc.AppendRange(res.mVmajorCombo[i].ConvertAll<GH_String>(x => new GH_String(x)), DA.ParameterTargetPath(6).AppendElement(i));
                    ghVVa.AppendRange(res.mVmajorArea[i].ConvertAll<GH_Number>(x => new GH_Number(x)), DA.ParameterTargetPath(7).AppendElement(i));
                    ghTLc.AppendRange(res.mTLCombo[i].ConvertAll<GH_String>(x => new GH_String(x)), DA.ParameterTargetPath(8).AppendElement(i));
                    ghTLa.AppendRange(res.mTLArea[i].ConvertAll<GH_Number>(x => new GH_Number(x)), DA.ParameterTargetPath(9).AppendElement(i));
                    ghTTc2.AppendRange(res.mTTCombo[i].ConvertAll<GH_String>(x => new GH_String(x)), DA.ParameterTargetPath(10).AppendElement(i));
                    ghTTa2.AppendRange(res.mTTArea[i].ConvertAll<GH_Number>(x => new GH_Number(x)), DA.ParameterTargetPath(11).AppendElement(i));
                }
                // Tree outputs start at index 2 because indices 0 and 1 already hold the flat ID
                // and section lists.
                DA.SetDataTree(2, ghTS);
                DA.SetDataTree(3, ghTTc);
                DA.SetDataTree(4, ghTTa);
                DA.SetDataTree(5, ghBBc);
                DA.SetDataTree(6, ghBBa);
                DA.SetDataTree(7, ghVVc);
                DA.SetDataTree(8, ghVVa);
                DA.SetDataTree(9, ghTLc);
                DA.SetDataTree(10, ghTLa);
                DA.SetDataTree(11, ghTTc2);
                DA.SetDataTree(12, ghTTa2);

                ghTTreq = new GH_Structure<GH_Number>();
                ghTTmin = new GH_Structure<GH_Number>();
                ghTTova = new GH_Structure<GH_Number>();
                ghBBreq = new GH_Structure<GH_Number>();
                ghBBmin = new GH_Structure<GH_Number>();
                ghBBova = new GH_Structure<GH_Number>();
                ghVVreq = new GH_Structure<GH_Number>();
                ghVVmin = new GH_Structure<GH_Number>();
                ghVVova = new GH_Structure<GH_Number>();
                ghErrS = new GH_Structure<GH_String>();
                ghErrW = new GH_Structure<GH_String>();
                // The message paths are fetched once before the loop and only extended per
                // element. AppendElement returns a new path, so pathErr and pathWarn stay the same
                // across iterations.
                GH_Path pathErr = DA.ParameterTargetPath(21);
                GH_Path pathWarn = DA.ParameterTargetPath(22);
                // The second pass follows the same rule as the first: element i's values go under
                // a target path with i appended, so branch numbering matches the first set of
                // trees.
                for (int i = 0; i < res.mIDs.Count; i++) {
                    ghTTreq.AppendRange(res.mTopAreaReq[i].ConvertAll<GH_Number>(x => new GH_Number(x)), DA.ParameterTargetPath(12).AppendElement(i));
                    ghTTmin.AppendRange(res.mTopAreaMin[i].ConvertAll<GH_Number>(x => new GH_Number(x)), DA.ParameterTargetPath(13).AppendElement(i));
                    ghTTova.AppendRange(res.mTopAreaProvided[i].ConvertAll<GH_Number>(x => new GH_Number(x)), DA.ParameterTargetPath(14).AppendElement(i));

                    ghBBreq.AppendRange(res.mBotAreaReq[i].ConvertAll<GH_Number>(x => new GH_Number(x)), DA.ParameterTargetPath(15).AppendElement(i));
                    ghBBmin.AppendRange(res.mBotAreaMin[i].ConvertAll<GH_Number>(x => new GH_Number(x)), DA.ParameterTargetPath(16).AppendElement(i));
                    ghBBova.AppendRange(res.mBotAreaProvided[i].ConvertAll<GH_Number>(x => new GH_Number(x)), DA.ParameterTargetPath(17).AppendElement(i));

                    ghVVreq.AppendRange(res.mVmajorAreaReq[i].ConvertAll<GH_Number>(x => new GH_Number(x)), DA.ParameterTargetPath(18).AppendElement(i));
                    ghVVmin.AppendRange(res.mVmajorAreaMin[i].ConvertAll<GH_Number>(x => new GH_Number(x)), DA.ParameterTargetPath(19).AppendElement(i));
                    ghVVova.AppendRange(res.mVmajorAreaProvided[i].ConvertAll<GH_Number>(x => new GH_Number(x)), DA.ParameterTargetPath(20).AppendElement(i));
                    // Error and warning strings are wrapped as GH_String, one branch per element,
                    // in the element's order within mIDs.
                    ghErrS.AppendRange(res.mErrorSummary[i].ConvertAll<GH_String>(x => new GH_String(x)), pathErr.AppendElement(i));
                    ghErrW.AppendRange(res.mWarningSummary[i].ConvertAll<GH_String>(x => new GH_String(x)), pathWarn.AppendElement(i));
                }
                // Indices 13 to 23 take the second-pass trees in the order the outputs were
                // registered: top, bottom and VMajor triples, then errors and warnings.
                DA.SetDataTree(13, ghTTreq);
                DA.SetDataTree(14, ghTTmin);
                DA.SetDataTree(15, ghTTova);

                DA.SetDataTree(16, ghBBreq);
                DA.SetDataTree(17, ghBBmin);
                DA.SetDataTree(18, ghBBova);

                DA.SetDataTree(19, ghVVreq);
                DA.SetDataTree(20, ghVVmin);
                DA.SetDataTree(21, ghVVova);
                DA.SetDataTree(22, ghErrS);
                DA.SetDataTree(23, ghErrW);
            }
        }
        /// <summary>
        /// Only calls the base implementation, so the component saves no state of its own beyond
        /// what GH_Component already writes.
        /// </summary>
        public override bool Write(GH_IO.Serialization.GH_IWriter writer) { return base.Write(writer); }
        /// <summary>
        /// Grasshopper uses this GUID to find the component when a saved definition is loaded;
        /// changing it stops existing files from resolving to this class.
        /// </summary>
        public override Guid ComponentGuid { get { return new Guid("85989bca-41f4-43fd-8ffe-607baa2bcb2f"); } }
        /// <summary>
        /// The icon comes from the shared BeamAttribute resource, which other beam-related
        /// components may also use.
        /// </summary>
        protected override System.Drawing.Bitmap Icon { get { return Properties.Resources.BeamAttribute; } }
    }
}
