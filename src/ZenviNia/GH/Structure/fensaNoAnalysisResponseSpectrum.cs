/*
 * Builds a response spectrum analysis case as a Grasshopper component. It reads a name, a modal
 * load case, a list of applied spectrum loads, eccentricity, damping and optional combination
 * options. It wraps these in a SAPLoadCaseResponseSpectrum and outputs it as a GH_AnalysisCase.
 * Each case it creates is registered through valroLixUtil.allocateAnalysisCase and its ID is kept
 * in mExistData. ClearData releases those IDs, so allocation and release stay paired across
 * solutions.
 */
using System;
using GH_IO.Serialization;
using Grasshopper.Kernel;
using ZenviNia.Structure;
using ZenviNia.Structure.SAP;


using Grasshopper.Kernel.Types.Transforms;
using System.Collections.Generic;
using Grasshopper.Kernel.Types;

namespace ZenviNia.GH.Structure
{
    public class fensaNoAnalysisResponseSpectrum : valroLixComp
    {
        public fensaNoAnalysisResponseSpectrum() : base(valroLix.mPref + "LoadCaseResponseSpectrum", "ggLCRS", "Create Response Spectrum Load Case", valroLix.mGHCat, valroLix.mGHSubCat + "Loads") { }
        public override GH_Exposure Exposure => GH_Exposure.quarternary;
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddTextParameter("Name", "N", "Name", GH_ParamAccess.item);
            pManager.AddGenericParameter("Modal Load Case", "P", "Modal Load Case for Response Spectrum. Supports Standard Acceleration Loading. Please contact support@vendor.example for further options.", GH_ParamAccess.item);
            pManager.AddGenericParameter("Applied Spectrum Loads", "L", "List of Spectrum Applied Loadings", GH_ParamAccess.list);
            pManager.AddNumberParameter("Ecc", "E", "Diaphragm Eccentricity Ratio", GH_ParamAccess.item, 0.1);
            pManager.AddNumberParameter("Damping Const", "D", "Damping Constant", GH_ParamAccess.item, 0.05);
            pManager.AddGenericParameter("Options", "O", "Response Spectrum Analysis Options", GH_ParamAccess.item);
            // Eccentricity and damping already have defaults, so marking them optional mostly
            // matters for the options input. When that input is empty, SolveInstance keeps a
            // default-constructed SAPResponseSpectrumModalCombOptions.
            pManager[3].Optional = pManager[4].Optional = pManager[5].Optional = true;
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Load Case", "C", "Response Spectrum Load Case", GH_ParamAccess.item);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            string name = "";
            GH_AnalysisCase modalCaseGH = null;
            double ecc = 0, dampingConst = 0.05;
            double[] accs = new double[6];
            SAPResponseSpectrumModalCombOptions opts = new SAPResponseSpectrumModalCombOptions();
            GH_ResponseSpectrumOptions ghOpts = new GH_ResponseSpectrumOptions();
            if (DA.GetData(0, ref name) && DA.GetData(1, ref modalCaseGH))
            {
                // The generic input may carry any analysis case, but only a modal case passes this
                // cast; anything else goes to the error branch below.
                SAPLoadCaseModal modal = modalCaseGH.Value as SAPLoadCaseModal;
                if(modal != null)
                {
                    List<GH_ResponseSpectraAppliedLoad> listAppliedLoads = new List<GH_ResponseSpectraAppliedLoad>();
                    // If the applied-load list cannot be read, nothing is output and no case is
                    // allocated, and no runtime message is raised.
                    if (DA.GetDataList(2, listAppliedLoads))
                    {
                        DA.GetData(3, ref ecc);
                        DA.GetData(4, ref dampingConst);
                        if (DA.GetData(5, ref ghOpts))
                            opts = ghOpts.Value;
                        // ConvertAll unwraps each Grasshopper wrapper to its inner load, so the
                        // case receives plain applied loads in the order they arrived.
                        SAPLoadCaseResponseSpectrum rsLC = new SAPLoadCaseResponseSpectrum(name, opts, modal, listAppliedLoads.ConvertAll(x => x.Value), ecc, dampingConst);
                        DA.SetData(0, new GH_AnalysisCase(rsLC));
                        valroLixUtil.allocateAnalysisCase(rsLC);
                        mExistData.Add(rsLC.ID);
                    }
                }else
                    AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Provide Modal Load Case");
            }
        }
        public override Guid ComponentGuid => new Guid("{311A54D9-091D-4D6A-B21A-220D26C56A0E}");
        protected override System.Drawing.Bitmap Icon => Properties.Resources.TributoryLoad;
        public override void ClearData()
        {
            // Releases every ID that SolveInstance recorded before the list is cleared, so cases
            // from the previous solution are not left allocated.
            for (int i = 0; i < mExistData.Count; i++)
                valroLixUtil.releaseAnalysisCase(mExistData[i]);
            mExistData.Clear();
            base.ClearData();
        }
    }
}
