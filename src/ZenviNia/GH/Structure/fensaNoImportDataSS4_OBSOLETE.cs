/*
 * Reads a structural analysis model file into Grasshopper lists: nodes, frames, areas, materials,
 * properties, load patterns, cases and combinations, constraints, groups, axes and stories. A
 * solve first checks that the file exists, then imports only on a button press or when Active is
 * true, and aborts the solution otherwise. valroLixUtil.extractModel fills new lists passed in,
 * and each is wrapped into a Goo type at a fixed output index. The Database Insert value is kept
 * in a field, so that ClearData can later reset the plugin database and request a new solution.
 */
using System;
using System.IO;
using System.Collections.Generic;
using GH_IO.Serialization;
using Grasshopper.Kernel;
using Rhino.Geometry;
using ZenviNia.Structure;
using SAP = ZenviNia.Structure.SAP; using Elements = ZenviNia.Structure.Elements; using Props = ZenviNia.Structure.Props; using StructLists = ZenviNia.Structure.StructLists; using StructLoads = ZenviNia.Structure.StructLoads;
using Grasshopper.Kernel.Parameters;

namespace ZenviNia.GH.Structure
{
    public class fensaNoImportDataSS4_OBSOLETE : valroLixButtonComponentSolveBase, valroLixImportModel
    {
        /// <summary>
        /// This is set from Database Insert at each triggered import and cleared by ClearData once
        /// the database has been reset.
        /// </summary>
        private bool mAppendDatabase = false;
        public fensaNoImportDataSS4_OBSOLETE() : base(valroLix.mPref + "ImportData", "ggID", "Import Structural Analaysis Data", valroLix.mGHCat, valroLix.mGHSubCat) { }
        /// <summary>
        /// A hidden component is left out of the toolbar, but Grasshopper can still load it from
        /// documents that already contain it.
        /// </summary>
        public override GH_Exposure Exposure { get { return GH_Exposure.hidden; } }
        public override string getButtonText() { return "Import " + ggPluginBasic.mStrModelType; }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddTextParameter("FilePath", "F", "FilePath", GH_ParamAccess.item);
            // With the default of true, an unwired input inserts the imported data into the plugin
            // database.
            pManager.AddBooleanParameter("Database Insert", "I", "Insert Data into Grasshopper Plugin Database, else used for reference", GH_ParamAccess.item, true);
            // When true, every solve reruns the import without waiting for the button.
            pManager.AddBooleanParameter("Active", "A", "Set to True to override button function", GH_ParamAccess.item, false);
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            // SolveInstance sets outputs by these indices, so the registration order here and the
            // SetData numbers must change together.
            pManager.AddGenericParameter("Model", "M", "The application Model COM/API Object which can be wired into the Analysis or Design Component", GH_ParamAccess.item);
            pManager.AddGeometryParameter("Nodes", "N", "Structural Model Nodes", GH_ParamAccess.list);
            pManager.AddGeometryParameter("Frames", "F", "Curve Elements", GH_ParamAccess.list);
            pManager.AddGeometryParameter("Areas", "A", "Area Elements", GH_ParamAccess.list);
            pManager.AddGenericParameter("Material", "M", "Materials", GH_ParamAccess.list);
            pManager.AddGenericParameter("Frame Properties", "FP", "Frame Properties", GH_ParamAccess.list);
            pManager.AddGenericParameter("Area Properties", "AP", "Area Properties", GH_ParamAccess.list);
            pManager.AddGenericParameter("Load Patterns", "LP", "Load Patterns", GH_ParamAccess.list);
            pManager.AddGenericParameter("Load Cases", "LC", "Load Cases", GH_ParamAccess.list);
            pManager.AddGenericParameter("Load Combinations", "LC", "Load Combinations", GH_ParamAccess.list);
            pManager.AddGenericParameter("Constraints", "C", "Constraints NOT IMPLEMENTED YET", GH_ParamAccess.list);
            pManager.AddGenericParameter("Lists/Groups", "L", "Lists/Groups", GH_ParamAccess.list);
            pManager.AddGenericParameter("Axis", "A", "Axis", GH_ParamAccess.list);
            pManager.AddGeometryParameter("Building S", "Building Stories", "Building Stories of the model", GH_ParamAccess.list);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            string filepath = "";
            bool bPartLoad = false;
            DA.GetData(0, ref filepath);
            // An unwired or nonexistent path stops the solve with an error before the trigger is
            // looked at, and leaves the outputs empty.
            if (!System.IO.File.Exists(filepath))
            {
                AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "File not found!");
                return;
            }
            DA.GetData(2, ref bPartLoad);
            // Either a button press reported by the base class or a true Active input lets the
            // import run, and anything else aborts the solution.
            if (ButtonActivate() || bPartLoad)
            {
                // Kept in the field so that ClearData can tell whether this run wrote to the
                // database.
                DA.GetData(1, ref mAppendDatabase);
                // The lists are created empty on each run and filled in place by extractModel.
                List<StructNode> Nodes = new List<StructNode>();
                List<Elements.IStructBeam> Frames = new List<Elements.IStructBeam>();
                List<SAP.SAPArea> Areas = new List<SAP.SAPArea>();
                List<StructMaterial> Materials = new List<StructMaterial>();
                List<Props.StructPropSec> PropFrames = new List<Props.StructPropSec>();
                List<Props.Struct2DProp> PropAreas = new List<Props.Struct2DProp>();
                List<StructLists.StructList> Lists = new List<StructLists.StructList>();
                List<StructLoads.StructLoadCaseCombination> combos = new List<StructLoads.StructLoadCaseCombination>();
                List<SAP.SAPLoadPattern> patterns = new List<SAP.SAPLoadPattern>();
                List<SAP.SAPLoadCase> cases = new List<SAP.SAPLoadCase>();
                List<string> messages = new List<string>();
                List<SAP.SAPConstraint> mConstraints = new List<SAP.SAPConstraint>();
                List<BuildingStory> stories = new List<BuildingStory>();
                List<SAP.SAPGridAxis> axis = new List<SAP.SAPGridAxis>();
                // No application text is passed here, and the call sits outside any try block, so
                // an exception from the extraction propagates out of SolveInstance.
                valroLixUtil.extractModel(filepath, "", mAppendDatabase, Nodes, Frames, Areas, Materials, PropFrames, PropAreas, Lists, axis, stories, mConstraints, patterns, cases, combos, messages);
                // Extraction messages all become error-level runtime messages, while the outputs
                // are still assigned.
                foreach (string s in messages) AddRuntimeMessage(GH_RuntimeMessageLevel.Error,s);
                // The model output holds only bake options with the source file path.
                StructureAnalysisModel.BakeOptions bo = new StructureAnalysisModel.BakeOptions() { DocumentPath = filepath };
                DA.SetData(0, new GH_StructModel(new StructModelContainer(true, bo)));
                DA.SetDataList(1, Nodes.ConvertAll(x => new GH_Node(x)));
                DA.SetDataList(2, Frames.ConvertAll(x => new GH_Beam(x)));
                DA.SetDataList(3, Areas.ConvertAll(x => new GH_SAPArea(x)));
                DA.SetDataList(4, Materials.ConvertAll(x=>new GH_StructMaterial(x)));
                DA.SetDataList(5, PropFrames.ConvertAll(x=>new GH_StructPropSec(x)));
                DA.SetDataList(6, PropAreas.ConvertAll(x => new GH_Struct2dProp(x)));
                DA.SetDataList(7, patterns.ConvertAll(x => new GH_LoadCase(x)));
                DA.SetDataList(8, cases.ConvertAll(x => new GH_AnalysisCase(x)));
                DA.SetDataList(9, combos.ConvertAll(x => new GH_LoadCaseCombo(x)));
                DA.SetDataList(11, Lists.ConvertAll(x => new GH_List(x)));
                // The as cast gives GH_Diaphragm a null for each constraint that is not a
                // diaphragm, and outputs 10 and 11 are independent, so their call order does not
                // matter.
                DA.SetDataList(10, mConstraints.ConvertAll(x => new GH_Diaphragm(x as SAP.SAPConstraintDiaphragm)));
                DA.SetDataList(12, axis.ConvertAll(x => new GH_StructAxis(x)));
                DA.SetDataList(13, stories.ConvertAll(x => new GH_Storey(x)));
            }
            else DA.AbortComponentSolution();
        }
        public override void ClearData()
        {
            // The database is reset only outside a partial solution, and only when the last import
            // inserted data.
            if (!valroLixEventHandler.Instance.mPartSolution && mAppendDatabase)
            {
                // The flag is cleared first, so a ClearData triggered by the new solution does not
                // reset the database a second time.
                mAppendDatabase = false;
                valroLixUtil.resetDatabase();
                GH_Document doc = OnPingDocument();
                // The whole document is recomputed, with every object expired, only when it is in
                // the middle of processing.
                if (doc != null)
                    if (doc.SolutionState == GH_ProcessStep.Process)
                        doc.NewSolution(true);
            }
            base.ClearData();
        }
        public override bool Write(GH_IWriter writer)
        {
            // The base state is saved without mAppendDatabase, so the flag is false after a file
            // is loaded.
            return base.Write(writer);
        }
        /// <summary>
        /// Saved documents refer to the component by this fixed value, so changing it breaks
        /// loading of existing definitions.
        /// </summary>
        public override Guid ComponentGuid { get { return new Guid("3d4f3da4-4a44-4ddd-9558-9673e9980f64"); } }
        protected override System.Drawing.Bitmap Icon { get { return ZenviNia.Properties.Resources.GWAExtract; } }
    }
}
