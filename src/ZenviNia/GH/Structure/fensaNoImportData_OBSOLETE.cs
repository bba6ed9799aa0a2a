/*
 * Two Grasshopper components read a structural model file named by a path input and expose its
 * contents on thirteen output lists. Each solve checks the file exists, passes empty lists with
 * the path and an insert flag to valroLixUtil.extractModel, reports every string left in the
 * message list as an error, then wraps each item in its matching GH_ type. A per-instance
 * mAppendDatabase flag records that a solve asked for database insertion, and ClearData uses it to
 * reset the database and start a new solution. The SS3 variant runs only on its button or the
 * Active input; the SS2 variant runs on every solve.
 */
using ZenviNia.Structure;
using ZenviNia.Structure.Props;
using ZenviNia.Structure.StructLists;
using ZenviNia.Structure.SAP;
using ZenviNia.Structure.StructLoads;
using Grasshopper.Kernel;

using System;
using System.IO;

namespace ZenviNia.GH.Structure {
    /// <summary>
    /// Button-driven variant, hidden from the toolbar. It shares its display name and nickname with
    /// the SS2 variant but has its own ComponentGuid, so saved files pick the right class.
    /// </summary>
    public class fensaNoImportDataSS3_OBSOLETE : valroLixButtonComponentSolveBase, valroLixImportModel {
		/// <summary>
		/// Set when any triggered solve had Database Insert true, and cleared only by ClearData.
		/// This lets ClearData know the shared database may hold imported data and must be reset.
		/// </summary>
		bool mAppendDatabase = false;
        /// <summary>
        /// The full name is valroLix.mPref followed by "ImportData". Category and subcategory come
        /// from valroLix.
        /// </summary>
        public fensaNoImportDataSS3_OBSOLETE()
          : base(String.Concat(valroLix.mPref, "ImportData"), "ggID", "Import Structural Analaysis Data", valroLix.mGHCat, valroLix.mGHSubCat) {
	    }

        /// <summary>
        /// Hidden exposure keeps the component off the toolbar, while documents that already hold
        /// it still load it through its GUID.
        /// </summary>
        public override GH_Exposure Exposure { get { return GH_Exposure.hidden; } }

        /// <summary>
        /// Button label, built by appending ggPluginBasic.mStrModelType to "Import ".
        /// </summary>
        public override string getButtonText() { return "Import " + ggPluginBasic.mStrModelType; }
        /// <summary>
        /// Input order fixes the indices SolveInstance reads: 0 path, 1 insert flag, 2 Active
        /// override.
        /// </summary>
        protected override void RegisterInputParams (Grasshopper.Kernel.GH_Component.GH_InputParamManager pManager)
        {
            pManager.AddTextParameter ("FilePath", "F", "FilePath", GH_ParamAccess.item);
            // Defaults to true, so an unconnected input asks for database insertion.
            pManager.AddBooleanParameter("Database Insert", "I", "Insert Data into Grasshopper Plugin Database, else used for reference", GH_ParamAccess.item, true);
            // Defaults to false, so by default only the button starts an import.
            pManager.AddBooleanParameter("Active", "A", "Set to True to override button function", GH_ParamAccess.item, false);
        }

        /// <summary>
        /// Output indices 0 to 12 follow this order, and SolveInstance sets each list by these
        /// numbers, not by call order.
        /// </summary>
        protected override void RegisterOutputParams (Grasshopper.Kernel.GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddGeometryParameter("Nodes", "Nodes", "Structural Model Nodes", GH_ParamAccess.list);
            pManager.AddGeometryParameter ("Curve Elements", "Curve El", "Curve Elements", GH_ParamAccess.list);
            pManager.AddGeometryParameter ("Area Elements", "Area El", "Area Elements", GH_ParamAccess.list);
            pManager.AddGenericParameter("Material", "Materials", "Materials", GH_ParamAccess.list);
            pManager.AddGenericParameter ("Section Properties", "SecProps", "Section Properties", GH_ParamAccess.list);
            pManager.AddGenericParameter ("Area Properties", "AreaProps", "Area Properties", GH_ParamAccess.list);
            pManager.AddGenericParameter("Load Patterns", "LoadPatterns", "Load Patterns", GH_ParamAccess.list);
            pManager.AddGenericParameter("Load Cases", "LoadCases", "Load Cases", GH_ParamAccess.list);
            pManager.AddGenericParameter("Load Combinations", "LoadCombs", "Load Combinations", GH_ParamAccess.list);
            // The description string says constraints are not implemented, yet SolveInstance still
            // fills this output from the extracted constraints.
            pManager.AddGenericParameter("Constraints", "Constraints", "Constraints NOT IMPLEMENTED YET", GH_ParamAccess.list);
            pManager.AddGenericParameter("Lists/Groups", "Lists", "Lists/Groups", GH_ParamAccess.list);
            pManager.AddGenericParameter("Axis", "Axis", "Axis", GH_ParamAccess.list);
            pManager.AddGeometryParameter("Building Stories", "Building Stories", "Building Stories of the model", GH_ParamAccess.list);
        }
      /// <summary>
      /// The path is checked before the other inputs are read. The import itself runs only when
      /// ButtonActivate() returns true or Active is true. If it does not run, no outputs are set in
      /// this solve.
      /// </summary>
      protected override void SolveInstance(IGH_DataAccess DA) {
            string pathFile = "";
            bool overrideButton = false;
            bool appendDatabase = false;
            // The return value is ignored. With no path, pathFile stays "", File.Exists("") is
            // false, and the component shows "File not found!".
            DA.GetData<string>(0, ref pathFile);
            if(!File.Exists(pathFile)) {
                AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "File not found!");
                return;
            }
            DA.GetData<bool>(1, ref appendDatabase);
            DA.GetData<bool>(2, ref overrideButton);
            if(ButtonActivate() || overrideButton) {
                // OR-ing makes the flag sticky. For example, a solve with Insert true followed by
                // one with Insert false leaves the flag true, so the next ClearData still resets
                // the database. Only this solve's own input value is passed to extractModel.
                mAppendDatabase = mAppendDatabase || appendDatabase;
                var structCurves = new System.Collections.Generic.List<StructNode>();
                var elementsCurve = new System.Collections.Generic.List<ZenviNia.Structure.Elements.IStructBeam>();
                var elementsArea = new System.Collections.Generic.List<SAPArea>();
                var materials = new System.Collections.Generic.List<StructMaterial>();
                var Section = new System.Collections.Generic.List<StructPropSec>();
                var areaSectionList = new System.Collections.Generic.List<Struct2DProp>();
                var lists = new System.Collections.Generic.List<StructList>();
                var combinations = new System.Collections.Generic.List<StructLoadCaseCombination>();

                var loadPatterns = new System.Collections.Generic.List<SAPLoadPattern>();
                var loadCases = new System.Collections.Generic.List<SAPLoadCase>();
                // Receives messages from extractModel. Each one becomes an error on the component,
                // but the outputs below are still set.
                var strs = new System.Collections.Generic.List<string>();
                var constraints = new System.Collections.Generic.List<SAPConstraint>();
                var stories = new System.Collections.Generic.List<BuildingStory>();
                var gridAxes = new System.Collections.Generic.List<SAPGridAxis>();

                // The second argument is always an empty string here. The lists are passed in
                // empty, and whatever they hold after the call is what gets output.
                valroLixUtil.extractModel(pathFile, "", appendDatabase, structCurves, elementsCurve, elementsArea, materials, Section, areaSectionList, lists, gridAxes, stories, constraints, loadPatterns, loadCases, combinations, strs);
                foreach(var item in strs)
                    AddRuntimeMessage(GH_RuntimeMessageLevel.Error, item);

                DA.SetDataList(0, structCurves.ConvertAll(x => new GH_Node(x)));
                DA.SetDataList(1, elementsCurve.ConvertAll(x => new GH_Beam(x)));
                DA.SetDataList(2, elementsArea.ConvertAll(x => new GH_SAPArea(x)));
                DA.SetDataList(3, materials.ConvertAll(x => new GH_StructMaterial(x)));
                DA.SetDataList(4, Section.ConvertAll(x => new GH_StructPropSec(x)));
                DA.SetDataList(5, areaSectionList.ConvertAll(x => new GH_Struct2dProp(x)));
                // Load patterns are wrapped as GH_LoadCase, and load cases as GH_AnalysisCase on
                // the next line. Output names and wrapper names differ here.
                DA.SetDataList(6, loadPatterns.ConvertAll(new Converter<SAPLoadPattern, GH_LoadCase>( x => new GH_LoadCase(x))));
                DA.SetDataList(7, loadCases.ConvertAll(new Converter<SAPLoadCase, GH_AnalysisCase>(x => new GH_AnalysisCase(x))));
                DA.SetDataList(8, combinations.ConvertAll(new Converter<StructLoadCaseCombination, GH_LoadCaseCombo>(x => new GH_LoadCaseCombo(x))));
                // Lists go to index 10 before constraints go to index 9. The order of the calls
                // has no effect because each call names its index.
                DA.SetDataList(10, lists.ConvertAll(new Converter<StructList, GH_List>(x => new GH_List(x))));

                // Constraints are cast to SAPConstraintDiaphragm before wrapping in GH_Diaphragm.
                DA.SetDataList(9, constraints.ConvertAll(delegate(SAPConstraint x) { return new GH_Diaphragm(x as SAPConstraintDiaphragm); }));
                DA.SetDataList(11, gridAxes.ConvertAll(delegate(SAPGridAxis x) { return new GH_StructAxis(x); }));
                DA.SetDataList(12, stories.ConvertAll(x => new  GH_Storey(x)));
            }
        }
        /// <summary>
        /// During a partial solution, signalled by valroLixEventHandler.Instance.mPartSolution,
        /// only the base clear runs and the database is left alone. Otherwise, if an earlier solve
        /// inserted data, the database is reset before outputs are cleared.
        /// </summary>
        public override void ClearData() {
            if(valroLixEventHandler.Instance.mPartSolution)
                base.ClearData();
            else {
                if(mAppendDatabase) {
                    // The flag is cleared before the reset and the new solution. Any later
                    // ClearData, including one raised by that solution, then skips a second reset.
                    mAppendDatabase = false;
                    valroLixUtil.resetDatabase();
                    var mDoc = OnPingDocument();
                    // A new solution that expires all objects is requested only when the document
                    // is in PostProcess. This lets components recompute against the reset database
                    // once the current solution has finished.
                    if(mDoc != null && mDoc.SolutionState == GH_ProcessStep.PostProcess)
                        mDoc.NewSolution(true);
                }
                base.ClearData();
            }
        }
        /// <summary>
        /// Adds nothing to base serialization. The insert flag is not written, so a reloaded
        /// document starts with it false.
        /// </summary>
        public override bool Write (GH_IO.Serialization.GH_IWriter writer) { return base.Write (writer); }

        /// <summary>
        /// This GUID is how saved documents find this class. Changing it would orphan existing
        /// instances.
        /// </summary>
        public override Guid ComponentGuid { get { return new Guid("{E450A4DC-3EBA-4190-9EF3-13DE7CF19E50}"); } }
        protected override System.Drawing.Bitmap Icon { get { return Properties.Resources.GWAExtract; } }
    }
    /// <summary>
    /// Variant without a button or Active input. It imports whenever it solves with a path, and it
    /// has its own GUID.
    /// </summary>
    public class fensaNoImportDataSS2_OBSOLETE : valroLixCompProject, valroLixImportModel {
        /// <summary>
        /// Holds the Database Insert input from the last solve that had a path. Unlike SS3, each
        /// such solve overwrites it rather than OR-ing into it.
        /// </summary>
        bool mAppendDatabase = false;
        public fensaNoImportDataSS2_OBSOLETE()
          : base(String.Concat(valroLix.mPref, "ImportData"), "ggID", "Import Structural Analaysis Data") {
        }

        public override GH_Exposure Exposure { get { return GH_Exposure.hidden; } }

        /// <summary>
        /// Only two inputs: index 0 path and index 1 insert flag, which defaults to true.
        /// </summary>
        protected override void RegisterInputParams (Grasshopper.Kernel.GH_Component.GH_InputParamManager pManager)
        {
            pManager.AddTextParameter ("FilePath", "F", "FilePath", GH_ParamAccess.item);
            pManager.AddBooleanParameter ("Database Insert", "I", "Insert Data into Grasshopper Plugin Database, else used for reference", GH_ParamAccess.item, true);
        }

        /// <summary>
        /// Same thirteen outputs in the same order as SS3, so index 9 is constraints, 10 lists, 11
        /// axes and 12 stories.
        /// </summary>
        protected override void RegisterOutputParams (Grasshopper.Kernel.GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddGeometryParameter ("Nodes", "Nodes", "Structural Model Nodes", GH_ParamAccess.list);
            pManager.AddGeometryParameter ("Curve Elements", "Curve El", "Curve Elements", GH_ParamAccess.list);
            pManager.AddGeometryParameter ("Area Elements", "Area El", "Area Elements", GH_ParamAccess.list);
            pManager.AddGenericParameter("Material", "Materials", "Materials", GH_ParamAccess.list);
            pManager.AddGenericParameter ("Section Properties", "SecProps", "Section Properties", GH_ParamAccess.list);
            pManager.AddGenericParameter ("Area Properties", "AreaProps", "Area Properties", GH_ParamAccess.list);
            pManager.AddGenericParameter("Load Patterns", "LoadPatterns", "Load Patterns", GH_ParamAccess.list);
            pManager.AddGenericParameter("Load Cases", "LoadCases", "Load Cases", GH_ParamAccess.list);
            pManager.AddGenericParameter("Load Combinations", "LoadCombs", "Load Combinations", GH_ParamAccess.list);
            pManager.AddGenericParameter("Constraints", "Constraints", "Constraints NOT IMPLEMENTED YET", GH_ParamAccess.list);
            pManager.AddGenericParameter("Lists/Groups", "Lists", "Lists/Groups", GH_ParamAccess.list);
            pManager.AddGenericParameter("Axis", "Axis", "Axis", GH_ParamAccess.list);
            pManager.AddGeometryParameter("Building Stories", "Building Stories", "Building Stories of the model", GH_ParamAccess.list);
        }
        protected override void SolveInstance (IGH_DataAccess DA)
        {
            string path = "";
            // If no path arrives, nothing is read, no message is shown and no outputs are set.
            if (DA.GetData<string> (0, ref path)) {
                if (!File.Exists (path)) {
                    AddRuntimeMessage (GH_RuntimeMessageLevel.Error, "File not found!");
                    return;
                }
                // Reads directly into the field, so a solve with Insert false turns off the
                // database reset in the next ClearData.
                DA.GetData<bool>(1, ref mAppendDatabase);

                var structCurves = new System.Collections.Generic.List<StructNode>();
                var elementsCurve = new System.Collections.Generic.List<ZenviNia.Structure.Elements.IStructBeam>();
                var elementsArea = new System.Collections.Generic.List<SAPArea>();
                var materials = new System.Collections.Generic.List<StructMaterial>();
                var Section = new System.Collections.Generic.List<StructPropSec>();
                var areaSectionList = new System.Collections.Generic.List<Struct2DProp>();
                var lists = new System.Collections.Generic.List<StructList>();
                var combinations = new System.Collections.Generic.List<StructLoadCaseCombination>();

                var loadPatterns = new System.Collections.Generic.List<SAPLoadPattern>();
                var loadCases = new System.Collections.Generic.List<SAPLoadCase>();
                var strs = new System.Collections.Generic.List<string>();
                var constraints = new System.Collections.Generic.List<SAPConstraint>();
                var stories = new System.Collections.Generic.List<BuildingStory>();
                var gridAxes = new System.Collections.Generic.List<SAPGridAxis>();

                // Same call as SS3, but the field is passed instead of a local, so ClearData later
                // sees the exact value used here.
                valroLixUtil.extractModel (path, "", mAppendDatabase, structCurves, elementsCurve, elementsArea, materials, Section, areaSectionList, lists, gridAxes, stories, constraints, loadPatterns, loadCases, combinations, strs);
                foreach (var item in strs)
                    AddRuntimeMessage(GH_RuntimeMessageLevel.Error, item);

                DA.SetDataList (0, structCurves.ConvertAll (x => new GH_Node (x)));
                DA.SetDataList (1, elementsCurve.ConvertAll(x => new GH_Beam(x)));
                DA.SetDataList (2, elementsArea.ConvertAll (x => new GH_SAPArea (x)));
                DA.SetDataList(3, materials.ConvertAll(x => new GH_StructMaterial(x)));
                DA.SetDataList (4, Section.ConvertAll (x => new GH_StructPropSec (x)));
                DA.SetDataList(5, areaSectionList.ConvertAll(x => new GH_Struct2dProp(x)));
                DA.SetDataList(6, loadPatterns.ConvertAll(new Converter<SAPLoadPattern, GH_LoadCase>(x => new GH_LoadCase(x))));
                DA.SetDataList(7, loadCases.ConvertAll(new Converter<SAPLoadCase, GH_AnalysisCase>(x => new GH_AnalysisCase(x))));
                DA.SetDataList(8, combinations.ConvertAll(new Converter<StructLoadCaseCombination, GH_LoadCaseCombo>(x => new GH_LoadCaseCombo(x))));
                DA.SetDataList(10, lists.ConvertAll(new Converter<StructList, GH_List>(x => new GH_List(x))));

                // Same diaphragm cast and wrapping as in SS3.
                DA.SetDataList(9, constraints.ConvertAll(delegate(SAPConstraint x) { return new GH_Diaphragm(x as SAPConstraintDiaphragm); }));
                DA.SetDataList(11, gridAxes.ConvertAll(delegate(SAPGridAxis x) { return new GH_StructAxis(x); }));
                DA.SetDataList(12, stories.ConvertAll(x => new  GH_Storey(x)));
            }
		}
        /// <summary>
        /// Same logic as SS3's ClearData. Here the flag reflects only the most recent import rather
        /// than any earlier one.
        /// </summary>
        public override void ClearData() {
            if(valroLixEventHandler.Instance.mPartSolution)
                base.ClearData();
            else {
                if(mAppendDatabase) {
                    mAppendDatabase = false;
                    valroLixUtil.resetDatabase();
                    var mDoc = OnPingDocument();
                    if(mDoc != null && mDoc.SolutionState == GH_ProcessStep.PostProcess)
                        mDoc.NewSolution(true);
                }
                base.ClearData();
            }
        }
        /// <summary>
        /// Delegates to base only, so mAppendDatabase is not persisted.
        /// </summary>
        public override bool Write (GH_IO.Serialization.GH_IWriter writer) { return base.Write (writer); }

        /// <summary>
        /// Must stay distinct from the SS3 GUID, or documents could not tell the two classes apart.
        /// </summary>
        public override Guid ComponentGuid { get { return new Guid("{4DEC5C1A-870D-4E41-8D44-6D7656233BF2}");} }
		protected override System.Drawing.Bitmap Icon { get { return Properties.Resources.GWAExtract; } }
	}
}
