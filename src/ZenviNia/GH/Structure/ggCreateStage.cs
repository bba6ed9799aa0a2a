/*
 * Provides two Grasshopper components for staged construction. One builds a list of stage
 * operations that add a group of objects and optionally load it; the other gathers such operations
 * into a numbered, named stage. Operations leave ggCreateStageOpAdd as GH_StructStageOperation
 * items and enter ggCreateStage's list input, where their Values become the stage's operation
 * list. ggCreateStage allocates each stage through valroLixUtil.allocateStage, records its ID in
 * mExistData and releases every recorded ID in ClearData. The operation component allocates
 * nothing and keeps no state between solves.
 */
using Grasshopper.Kernel;
using GH_IO.Serialization;

using ZenviNia.Structure;
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Linq;

using ZenviNia.Structure.SAP;


namespace ZenviNia.GH.Structure
{
    /// <summary>
    /// Creates a SAPStage. The ID input is passed straight through, and nothing here checks the
    /// start-at-one, sequential rule stated in its description.
    /// </summary>
    public class ggCreateStage : valroLixCompStructureElement
    {
        public ggCreateStage() : base(valroLix.mPref + "CreateStage", "ggStage", "Create a Stage for a Staged Construction Load Case. This is early work in progress so please contact support@vendor.example if not behaving as intended or to implement further options") { }
        public override GH_Exposure Exposure => GH_Exposure.septenary;
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddTextParameter("Name", "N", "Name", GH_ParamAccess.item);
            pManager.AddIntegerParameter("Stage ID", "I", "Stage lowest acceptable ID. SAP requires Stages to Start at One and be in sequential order.", GH_ParamAccess.item, 1);
            pManager.AddGenericParameter("Operations", "O", "Operations to be completed at specific stage.", GH_ParamAccess.list);
            pManager.AddNumberParameter("Duration", "D", "Duration in days for the stage", GH_ParamAccess.item, 0);
            pManager.AddTextParameter("Comment", "D", "User Defined additional comments for the stage", GH_ParamAccess.item, "");
            pManager.AddBooleanParameter("Output", "O", "True or False, indicating if analysis output is to be saved for this stage.", GH_ParamAccess.item, false);
            // Only Name, input 0, is required.
            pManager[3].Optional = pManager[4].Optional = pManager[5].Optional = true;
            pManager[1].Optional = pManager[2].Optional = true;

        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Stage", "S", "Stage", GH_ParamAccess.item);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            string name = "";
            string comment = "";
            double duration = 0;
            bool output = false;
            List<GH_StructStageOperation> ghOps = new List<GH_StructStageOperation>();
            List<SAPStageOperation> ops = new List<SAPStageOperation>();
            int id = 1;
            if (DA.GetData(0, ref name))
            {
                DA.GetData(1, ref id);
                // Duration, comment and output are read only when the operations list yields data.
                // With no operations the stage keeps duration 0, an empty comment and output
                // false, whatever those inputs hold.
                if (DA.GetDataList(2, ghOps))
                {
                    ops = ghOps.ConvertAll(x => x.Value);
                    DA.GetData(3, ref duration);
                    DA.GetData(4, ref comment);
                    DA.GetData(5, ref output);
                }
                // A stage is still created with an empty operation list, as long as a name
                // arrived.
                SAPStage stage = new SAPStage(id, name, ops, duration, comment, output);
                valroLixUtil.allocateStage(stage);
                // The ID is recorded only after allocateStage has been given the stage, so
                // ClearData releases exactly the stages allocated in this run.
                mExistData.Add(stage.ID);
                DA.SetData(0, new GH_SAPStructStage(stage));
            }
        }
        public override void ClearData()
        {
            for (int i = 0; i < mExistData.Count; i++)
                valroLixUtil.releaseStage(mExistData[i]);
            mExistData.Clear();
            base.ClearData();
        }
        /// <summary>
        /// Adds nothing to the saved data beyond what the base class writes.
        /// </summary>
        public override bool Write(GH_IWriter writer)
        {

            return base.Write(writer);
        }

        public override Guid ComponentGuid => new Guid("{804D49EC-87EC-4293-826E-D63C3E74104C}");
        protected override Bitmap Icon => valroLix.mCreateList;

    }
    /// <summary>
    /// Outputs a list holding one ADD operation for the group, followed by one loading operation
    /// per supplied load pattern, in input order.
    /// </summary>
    public class ggCreateStageOpAdd : valroLixCompStructureElement
    {
        public ggCreateStageOpAdd() : base(valroLix.mPref + "CreateStageOpAdd", "ggStOpAdd", "Create a Stage Operation which adds objects for a Staged Construction Load Case Stage") { }
        public override GH_Exposure Exposure => GH_Exposure.septenary;
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Group", "O", "Group of Objects to Add to a particalur stage. If no Input this will default to ALL", GH_ParamAccess.item);
            pManager.AddNumberParameter("Age", "A", "The optional age of the added structure, at the time it is added, in days", GH_ParamAccess.item, 0);
            pManager.AddGenericParameter("Load Patterns", "P", "Load patterns to applied to the objects", GH_ParamAccess.list);
            pManager.AddNumberParameter("Scale Factors", "F", "Load factors to applied to the associated patterns", GH_ParamAccess.list);
            pManager.AddBooleanParameter("Load if New", "L", "True/False. Load Objects will apply the specified loading to all objects in the specified group, regardless of whether or not they were added in the current stage. Load Objects if New (True) will only load objects which are in the specified group and were added in the current stage.", GH_ParamAccess.item, false);
            pManager[0].Optional = pManager[3].Optional = pManager[4].Optional = pManager[2].Optional = true;
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Stage Operations", "O", "Stage Operations which can be applied to a specific stage", GH_ParamAccess.list);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            List<SAPStageOperation> lstStageOperations = new List<SAPStageOperation>();
            List<GH_StructStageOperation> ghStageOperations = new List<GH_StructStageOperation>();
            GH_List ghGroup = new GH_List();
            double age = 0;
            List<GH_LoadCase> GH_LoadCases = new List<GH_LoadCase>();
            List<double> loadFactors = new List<double>();
            bool Load_if_new = false;
            // With no group input the operations target the group named ALL. Otherwise the
            // supplied group's Name is used.
            string nameOfGroupToAddTo = "ALL";
            if (DA.GetData(0, ref ghGroup))
            {
                nameOfGroupToAddTo = "";
                nameOfGroupToAddTo = ghGroup.Value.Name;
            }
            DA.GetData<double>(1, ref age);
            // The ADD operation is created and listed first regardless of the load inputs,
            // carrying the age in days from input 1, which defaults to 0.
            SAPStageOperation StageOperations = new SAPStageOperation(SAPStageOperationType.ADD, SAPStageOperation.ObjectType.GROUP, nameOfGroupToAddTo, age);
            lstStageOperations.Add(StageOperations);

            // Factors and Load if New are read only when at least one load pattern arrives.
            // Otherwise the output is the single ADD operation.
            if (DA.GetDataList(2, GH_LoadCases))
            {
                DA.GetDataList(3, loadFactors);
                DA.GetData(4, ref Load_if_new);
                List<SAPLoadPattern> loadCases = new List<SAPLoadPattern>(GH_LoadCases.Count);
                List<double> factors = new List<double>(GH_LoadCases.Count);
                for (int j = 0; j < GH_LoadCases.Count; j++)
                {
                    loadCases.Add(GH_LoadCases[j].Value);
                    // Missing factors default to 1 and extra factors are ignored. Three patterns
                    // with factors [0.5] give 0.5, 1, 1, and one pattern with factors [2, 3] gives
                    // 2.
                    if (j < loadFactors.Count)
                        factors.Add(loadFactors[j]);
                    else
                        factors.Add(1);
                }
                for (int j = 0; j < loadCases.Count; j++)
                {
                    SAPLoadPattern loadCase = loadCases[j];
                    SAPStageOperation additionalLoad;

                    // Load if New selects the operation type: true makes a LOAD operation, false a
                    // CHANGE operation. Both use the same group, load type, pattern and factor.
                    if (Load_if_new)
                        additionalLoad = new SAPStageOperation(SAPStageOperationType.LOAD, SAPStageOperation.ObjectType.GROUP, nameOfGroupToAddTo, SAPStageOperation.LoadType.LOAD, loadCase, factors[j]);
                    else
                        additionalLoad = new SAPStageOperation(SAPStageOperationType.CHANGE, SAPStageOperation.ObjectType.GROUP, nameOfGroupToAddTo, SAPStageOperation.LoadType.LOAD, loadCase, factors[j]);
                    lstStageOperations.Add(additionalLoad);
                }
            }


            // Each operation is wrapped in GH_StructStageOperation, the type that ggCreateStage's
            // Operations input reads back.
            DA.SetDataList(0, new List<GH_StructStageOperation>(lstStageOperations.ConvertAll(x => new GH_StructStageOperation(x))));
        }
        public override bool Write(GH_IWriter writer)
        {
            return base.Write(writer);
        }
        public override Guid ComponentGuid => new Guid("{316F70A8-5AE2-40B3-9370-861DC0E13A15}");
        protected override Bitmap Icon => valroLix.mAddBeam;
    }


}
