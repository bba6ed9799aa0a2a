/*
 * Collects results-saving settings into a SAPResultsSavedOptions and outputs it as
 * GH_ResultsSavedOptions. The settings are whether to save multiple steps, the minimum and maximum
 * saved states, and a positive-only flag.
 */
using System;
using GH_IO.Serialization;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using ZenviNia.Structure;
using ZenviNia.Structure.SAP;
namespace ZenviNia.GH.Structure
{
    public class fensaNoResultsSavedOptions : GH_Component
    {
        public fensaNoResultsSavedOptions() : base(valroLix.mPref + "ResultsSavedOptions", "ggRSO", "Results Saved Options", valroLix.mGHCat, valroLix.mGHSubCat + "Loads") { }
        public override GH_Exposure Exposure => GH_Exposure.secondary;
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            // Input indices 0 to 3 here match the GetData indices in SolveInstance, and each is
            // bound to one options field.
            pManager.AddBooleanParameter("Save Multiple Steps", "S", "Save Multiple Steps", GH_ParamAccess.item, false);
            pManager.AddIntegerParameter("Min Saved States", "Min", "Min Saved States", GH_ParamAccess.item, 10);
            pManager.AddIntegerParameter("Max Saved States", "Max", "Acceleration Factor", GH_ParamAccess.item, 100);
            pManager.AddBooleanParameter("Positive Only", "P", "Positive Only", GH_ParamAccess.item, true);
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Results Saved Opts", "O", "Results Saved Options", GH_ParamAccess.item);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            SAPResultsSavedOptions opts = new SAPResultsSavedOptions();
            // Each read writes straight into a field of the new options object by ref. A failed
            // read leaves that field at whatever the constructor set. The output is set
            // regardless, so this component always produces a result.
            DA.GetData(0, ref opts.mSaveMultiple);
            DA.GetData(1, ref opts.mMinSavedStates);
            DA.GetData(2, ref opts.mMaxSavedStates);
            DA.GetData(3, ref opts.mPositiveOnly);
            DA.SetData(0, new GH_ResultsSavedOptions(opts));
        }
        public override bool Write(GH_IWriter writer) { return base.Write(writer); }
        public override Guid ComponentGuid => new Guid("{559225E1-D030-4CB1-85D8-263DD167C1FE}");
        protected override System.Drawing.Bitmap Icon => valroLix.mBeamAtt;
    }
}
