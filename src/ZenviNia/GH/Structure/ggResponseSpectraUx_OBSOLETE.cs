/*
 * Two components build applied loads for modal eigen or Ritz load cases, each wrapping a
 * SAPModalCaseAppliedLoad in a GH_ModalAppliedLoad. ggAppliedLoadModalAcceleration always makes an
 * acceleration load in the chosen direction, with no load pattern name and static correction off.
 * ggAppliedLoadModal picks the load type from a link flag and an optional load pattern, and takes
 * static correction from its input. Neither records IDs in mExistData, and both output a load on
 * every solve, since no input read decides whether there is a result.
 */
using Grasshopper.Kernel;
using Grasshopper.Kernel.Parameters;
using System;
using ZenviNia.Structure.SAP;

namespace ZenviNia.GH.Structure
{
    /// <summary>
    /// Produces an acceleration-type modal applied load from a direction index, a cycle limit and a
    /// target dynamic participation ratio.
    /// </summary>
    public class ggAppliedLoadModalAcceleration : valroLixComp
    {
        public ggAppliedLoadModalAcceleration() : base(valroLix.mPref + "AppliedLoadModalAccel", "ggMALA",
            "Create an Acceleration Load Applied for a Modal Eigin or Modal Ritz Load Case", valroLix.mGHCat, valroLix.mGHSubCat + "Loads Assign") { }
        public override GH_Exposure Exposure { get { return GH_Exposure.septenary; } }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            string[] en = Enum.GetNames(typeof(SAPResponseAnalysisAppliedLoad.DIRECTION));
            pManager.AddIntegerParameter("Load Name Dir", "L", "Load Direction:" + valroLixBasic.summarizeEnum(en), GH_ParamAccess.item, 0);
            valroLixBasic.setIntParameterWithEnum(pManager.Param(0) as Param_Integer, en);
            pManager.AddIntegerParameter("Max Cycles", "C", "Maximum Number of Cycles. XXX Only used for Modal Ritz Load Cases", GH_ParamAccess.item, 0);
            pManager.AddNumberParameter("Target Dyn Par", "C", "Target Dyn. Par Ratio Between 0 and 100", GH_ParamAccess.item, 99);
            // Only the cycle input is marked optional; the direction and target inputs have
            // defaults of 0 and 99.
            pManager[1].Optional = true;
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager) { pManager.AddGenericParameter("Modal Applied Load", "L", "A Spectural Load item which can be to be applied to a Reponse Spectrum Load Direction", GH_ParamAccess.item); }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            int dir = 0, cycles = 0;
            double targetDynPar = 99;
            // The results of GetData are not checked, so each variable keeps its initial value (0,
            // 0 or 99) when its input gives nothing.
            DA.GetData(0, ref dir);
            DA.GetData(1, ref cycles);
            DA.GetData(2, ref targetDynPar);
            // An empty name is passed as the load pattern, and false is passed as static
            // correction.
            var ma = new GH_ModalAppliedLoad(new SAPModalCaseAppliedLoad(SAPResponseAnalysisAppliedLoad.SAPAPPLIEDLOADTYPE.Accel,
                (SAPResponseAnalysisAppliedLoad.DIRECTION)dir, "", cycles, false, targetDynPar));
            DA.SetData(0, ma);
        }
        public override Guid ComponentGuid { get { return new Guid("be4ff38b-2355-4db1-828a-accee2b53930"); } }
        protected override System.Drawing.Bitmap Icon { get { return Properties.Resources.TributoryLoad; } }
    }
    /// <summary>
    /// Produces a modal applied load whose type is chosen from the link flag and the optional load
    /// pattern.
    /// </summary>
    public class ggAppliedLoadModal : valroLixComp
    {
        public ggAppliedLoadModal() : base(valroLix.mPref + "AppliedLoadModal", "ggMAL",
            "Create a Load Applied for a Modal Eigin or Modal Ritz Load Case", valroLix.mGHCat, valroLix.mGHSubCat + "Loads Assign") { }
        public override GH_Exposure Exposure { get { return GH_Exposure.septenary; } }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            string[] en = Enum.GetNames(typeof(SAPResponseAnalysisAppliedLoad.DIRECTION));
            pManager.AddIntegerParameter("Load Name Dir", "L", "Load Direction:" + valroLixBasic.summarizeEnum(en), GH_ParamAccess.item, 0);
            valroLixBasic.setIntParameterWithEnum(pManager.Param(0) as Param_Integer, en);
            pManager.AddGenericParameter("Load Pattern", "P", "Optional Load Pattern which will OVERRIDE the Load Direction with a specified load Pattern", GH_ParamAccess.item);
            pManager.AddBooleanParameter("Link Type", "L", "If Link Load Type the Load Direction and Load Pattern are Overriden", GH_ParamAccess.item, false);
            pManager.AddIntegerParameter("Max Cycles", "C", "Maximum Number of Cycles. XXX Only used for Modal Ritz Load Cases", GH_ParamAccess.item, 0);
            pManager.AddBooleanParameter("Static Correction", "S", "Static Correction. XXX Only used for Modal Eigen Load Cases", GH_ParamAccess.item, true);
            pManager.AddNumberParameter("Target Dyn Par", "C", "Target Dyn. Par Ratio Between 0 and 100", GH_ParamAccess.item, 99);
            pManager[1].Optional = true;
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager) { pManager.AddGenericParameter("Modal Applied Load", "L", "A Spectural Load item which can be to be applied to a Reponse Spectrum Load Direction", GH_ParamAccess.item); }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            int dir = 0, cycles = 0;
            double targetDynPar = 99;
            DA.GetData(0, ref dir);
            GH_LoadCase glc = null;
            string str = "";
            // A missing pattern, or one whose Value is null, leaves str empty.
            if (DA.GetData(1, ref glc))
            {
                if(glc.Value!=null)
                    str = glc.Value.Name;
            }
            bool linkType = false, staticCorrection = true;
            DA.GetData(2, ref linkType);
            DA.GetData(3, ref cycles);
            DA.GetData(4, ref staticCorrection);
            DA.GetData(5, ref targetDynPar);
            SAPResponseAnalysisAppliedLoad.SAPAPPLIEDLOADTYPE type = SAPResponseAnalysisAppliedLoad.SAPAPPLIEDLOADTYPE.Accel;
            // The link flag outranks the pattern. With linkType true the type is Link even when a
            // pattern is named. With a named pattern and linkType false it is Load, and with
            // neither it stays Accel. The direction and the name are passed in all three cases.
            if (linkType)
                type = SAPResponseAnalysisAppliedLoad.SAPAPPLIEDLOADTYPE.Link;
            else if (!String.IsNullOrEmpty(str))
                type = SAPResponseAnalysisAppliedLoad.SAPAPPLIEDLOADTYPE.Load;
            var load = new GH_ModalAppliedLoad(new SAPModalCaseAppliedLoad(type, (SAPResponseAnalysisAppliedLoad.DIRECTION)dir, str, cycles, staticCorrection, targetDynPar));
            DA.SetData(0, load);
        }
        public override Guid ComponentGuid { get { return new Guid("{1A3DA815-2128-40F6-BD9D-8CC133EA98DD}"); } }
        protected override System.Drawing.Bitmap Icon { get { return Properties.Resources.TributoryLoad; } }
    }
}
