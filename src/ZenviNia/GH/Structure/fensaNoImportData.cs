/*
 * Imports a structural analysis model file as Grasshopper data: nodes, frames, areas, materials,
 * section and area properties, load patterns, cases and combinations, constraints, groups, axes
 * and building stories. A solve checks that the path exists, then imports only when the button
 * fires or the Active input is true, and aborts otherwise. valroLixUtil.extractModel fills new
 * lists in place, and each list is wrapped in a Goo type on a fixed output index. The Database
 * Insert choice is kept in a field, so that a later ClearData outside a partial solution can reset
 * the plugin database and start a new solution.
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
    public class fensaNoImportData : valroLixButtonComponentSolveBase, valroLixImportModel
    {
        /// <summary>
        /// Holds the Database Insert value from the last triggered import, and ClearData reads it
        /// to decide whether to reset the plugin database.
        /// </summary>
        private bool mAppendDatabase = false;
        public fensaNoImportData() : base(valroLix.mPref + "ImportData", "ggID", "Import Structural Analaysis Data", valroLix.mGHCat, valroLix.mGHSubCat) { }
        /// <summary>
        /// The obscure flag keeps the component out of the visible toolbar panel, so it is listed
        /// only in the dropdown of the primary section.
        /// </summary>
        public override GH_Exposure Exposure { get { return GH_Exposure.primary | GH_Exposure.obscure; } }
        public override string getButtonText() { return "Import " + ggPluginBasic.mStrModelType; }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddTextParameter("FilePath", "F", "FilePath", GH_ParamAccess.item);
            // Defaults to true, so an unwired input makes a triggered import write into the plugin
            // database.
            pManager.AddBooleanParameter("Database Insert", "I", "Insert Data into Grasshopper Plugin Database, else used for reference", GH_ParamAccess.item, true);
            // Defaults to false; when it is true, every solve imports without the button being
            // pressed.
            pManager.AddBooleanParameter("Active", "A", "Set to True to override button function", GH_ParamAccess.item, false);
            // This input is optional, and when unwired the text keeps its initial value and goes
            // unchanged to extractModel.
            pManager.AddTextParameter("Application", "A", "Application folder or path to CSi app", GH_ParamAccess.item); pManager[pManager.ParamCount - 1].Optional = true;
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            // SolveInstance writes to outputs by index in the order registered here, so reordering
            // these calls means changing every SetData index.
            pManager.AddGenericParameter("Model", "M", "The application Model COM/API Object which can be wired into the Analysis or Design Component", GH_ParamAccess.item);
            pManager.AddGeometryParameter("Points", "P", "Structural Model Points", GH_ParamAccess.list);
            pManager.AddGeometryParameter("Frames", "F", "Curve Elements", GH_ParamAccess.list);
            pManager.AddGeometryParameter("Areas", "A", "Area Elements", GH_ParamAccess.list);
            pManager.AddGenericParameter("Material", "M", "Materials", GH_ParamAccess.list);
            pManager.AddGenericParameter("Frame Properties", "F", "Frame Properties", GH_ParamAccess.list);
            pManager.AddGenericParameter("Area Properties", "A", "Area Properties", GH_ParamAccess.list);
            pManager.AddGenericParameter("Load Patterns", "P", "Load Patterns", GH_ParamAccess.list);
            pManager.AddGenericParameter("Load Cases", "C", "Load Cases", GH_ParamAccess.list);
            pManager.AddGenericParameter("Load Combinations", "C", "Load Combinations", GH_ParamAccess.list);
            pManager.AddGenericParameter("Constraints", "C", "Constraints NOT IMPLEMENTED YET", GH_ParamAccess.list);
            pManager.AddGenericParameter("Groups", "G", "Groups", GH_ParamAccess.list);
            pManager.AddGenericParameter("Axis", "A", "Axis", GH_ParamAccess.list);
            pManager.AddGeometryParameter("Stories", "Building Stories", "Building Stories of the model", GH_ParamAccess.list);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            string filepath = "";
            bool bPartLoad = false;
            DA.GetData(0, ref filepath);
            // The path is checked before the trigger, so a missing or unwired file raises an error
            // on every solve and returns with no outputs instead of aborting.
            if (!System.IO.File.Exists(filepath))
            {
                AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "File not found!");
                return;
            }
            DA.GetData(2, ref bPartLoad);
            // The base class reports a button press through ButtonActivate; without it, or Active
            // set to true, the solution is aborted and no data is produced.
            if (ButtonActivate() || bPartLoad)
            {
                // This is read into the field rather than a local, so that ClearData later knows
                // whether this import inserted into the database.
                DA.GetData(1, ref mAppendDatabase);
                string strApplication = "";
                DA.GetData(3, ref strApplication);
                // New lists on each run, which extractModel fills in place, so no results carry
                // over from an earlier import.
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
                try
                {
                    // The arguments follow extractModel's parameter order, with axis, stories and
                    // constraints before the load lists, so they must stay aligned with it.
                    valroLixUtil.extractModel(filepath, strApplication, mAppendDatabase, Nodes, Frames, Areas, Materials, PropFrames, PropAreas, Lists, axis, stories, mConstraints, patterns, cases, combos, messages);
                }
                catch (Exception e) { AddRuntimeMessage(GH_RuntimeMessageLevel.Error, e.Message + " " + e.StackTrace); return; }
                // Every message from the extraction is raised at error level, but the outputs
                // below are still written.
                foreach (string s in messages) AddRuntimeMessage(GH_RuntimeMessageLevel.Error, s);
                // The model output carries only bake options that point at the source file, not
                // the extracted lists.
                StructureAnalysisModel.BakeOptions bo = new StructureAnalysisModel.BakeOptions() { DocumentPath = filepath };
                DA.SetData(0, new GH_StructModel(new StructModelContainer(true, bo)));
                DA.SetDataList(1, Nodes.ConvertAll(x => new GH_Node(x)));
                DA.SetDataList(2, Frames.ConvertAll(x => new GH_Beam(x)));
                DA.SetDataList(3, Areas.ConvertAll(x => new GH_SAPArea(x)));
                DA.SetDataList(4, Materials.ConvertAll(x => new GH_StructMaterial(x)));
                DA.SetDataList(5, PropFrames.ConvertAll(x => new GH_StructPropSec(x)));
                DA.SetDataList(6, PropAreas.ConvertAll(x => new GH_Struct2dProp(x)));
                DA.SetDataList(7, patterns.ConvertAll(x => new GH_LoadCase(x)));
                DA.SetDataList(8, cases.ConvertAll(x => new GH_AnalysisCase(x)));
                DA.SetDataList(9, combos.ConvertAll(x => new GH_LoadCaseCombo(x)));
                DA.SetDataList(11, Lists.ConvertAll(x => new GH_List(x)));
                // Each call targets its own index, so writing 11 before 10 is harmless; the as
                // cast hands GH_Diaphragm a null for any constraint that is not a diaphragm.
                DA.SetDataList(10, mConstraints.ConvertAll(x => new GH_Diaphragm(x as SAP.SAPConstraintDiaphragm)));
                DA.SetDataList(12, axis.ConvertAll(x => new GH_StructAxis(x)));
                DA.SetDataList(13, stories.ConvertAll(x => new GH_Storey(x)));
            }
            else DA.AbortComponentSolution();
        }
        public override void ClearData()
        {
            // A reset happens only when the last import inserted into the database and the event
            // handler is not in a partial solution.
            if (!valroLixEventHandler.Instance.mPartSolution && mAppendDatabase)
            {
                // The flag is cleared before resetDatabase, so a ClearData reached again through
                // the new solution below skips the reset.
                mAppendDatabase = false;
                valroLixUtil.resetDatabase();
                GH_Document doc = OnPingDocument();
                // A new solution that expires all objects is requested only while the document is
                // mid-process.
                if (doc != null)
                    if (doc.SolutionState == GH_ProcessStep.Process)
                        doc.NewSolution(true);
            }
            base.ClearData();
        }
        public override bool Write(GH_IWriter writer)
        {
            // Only the base state is saved, and mAppendDatabase is not written, so after a file is
            // reopened it starts false until the next triggered import.
            return base.Write(writer);
        }
        /// <summary>
        /// Grasshopper matches saved definitions to this class by this fixed value, so changing it
        /// stops existing files from loading the component.
        /// </summary>
        public override Guid ComponentGuid { get { return new Guid("eb7bc8b2-e917-4f10-b5ab-779285bc8b54"); } }
        protected override System.Drawing.Bitmap Icon { get { return ZenviNia.Properties.Resources.GWAExtract; } }
    }
}
