/*
 * Grasshopper components build analysis cases from load patterns and from other cases. The static
 * case component pairs each input load pattern with a scale factor, using 1 for any missing
 * factor, and can name an initial nonlinear case. A hidden variant does the same without that
 * input. The hyperstatic component accepts only a linear static base case and refers to it by
 * name. Each component outputs a GH_AnalysisCase, registers it with
 * valroLixUtil.allocateAnalysisCase, records its ID in the inherited mExistData list and releases
 * those IDs in ClearData.
 */
using ZenviNia.Structure;
using ZenviNia.Structure.SAP;
using System;
using System.Collections.Generic;
using Grasshopper.Kernel;

namespace ZenviNia.GH.Structure
{ 
	public class fensaNoLoadCaseStatic : valroLixComp
	{
		/// <summary>
		/// The name and nickname match the hidden variant below; only the ComponentGuid tells the
		/// two apart.
		/// </summary>
		public fensaNoLoadCaseStatic() : base(valroLix.mPref+ "LoadCaseStatic", "ggSLC", "Create Static Load Case", valroLix.mGHCat, valroLix.mGHSubCat + "Loads") { }
		/// <summary>Exposure Level</summary>
		public override GH_Exposure Exposure { get { return GH_Exposure.quarternary; } }
		protected override void RegisterInputParams(GH_InputParamManager pManager)
		{
            pManager.AddTextParameter("Name", "N", "Name", GH_ParamAccess.item);
			pManager.AddGenericParameter("Struct Load Patterns", "P", "Struct Load Patterns", GH_ParamAccess.list);
			pManager.AddNumberParameter("Load Factors", "F", "Load Pattern scale factors", GH_ParamAccess.list);
			pManager.AddGenericParameter("Initial", "I", "Initial Non-Linear Load Case", GH_ParamAccess.item);
			// The load factors and the initial case are optional; the name and the load patterns
			// are required.
			pManager[2].Optional = pManager[3].Optional = true;
		}
		protected override void RegisterOutputParams(GH_OutputParamManager pManager)
		{
            pManager.AddGenericParameter("Static Load Case", "C", "Static Load Case", GH_ParamAccess.item);
		}
		protected override void SolveInstance(IGH_DataAccess DA)
		{
			string sCaseName = "";
			if (DA.GetData(0, ref sCaseName))
			{
				List<GH_LoadCase> loadT = new List<GH_LoadCase>();
				// With no load patterns, nothing is output or allocated, even when a name is
				// given.
				if (DA.GetDataList(1, loadT))
				{
					List<double> scaleL = new List<double>();
					DA.GetDataList(2, scaleL);
					List<SAPLoadPattern> loadL = new List<SAPLoadPattern>(loadT.Count);
					List<double> scales = new List<double>(loadT.Count);
					// Factors pair with patterns by position. Missing factors default to 1 and
					// extra factors are ignored, so patterns P1, P2 and P3 with factors 1.2 and
					// 1.6 give scales 1.2, 1.6 and 1.
					for (int i = 0; i < loadT.Count; i++)
					{
						loadL.Add(loadT[i].Value);
						if (i < scaleL.Count)
							scales.Add(scaleL[i]);
						else scales.Add(1);
					}
					SAPLoadCaseStatic slc = new SAPLoadCaseStatic(sCaseName, loadL, scales);
					GH_AnalysisCaseNL GHnl = null;
					if(DA.GetData(3, ref GHnl))
						slc.InitialCase = GHnl.m_Value.Name;
					GH_AnalysisCase ssd = new GH_AnalysisCase(slc);
					DA.SetData(0, ssd);
					// The ID is recorded after allocation, so mExistData holds the ID the case
					// carries once allocated.
					valroLixUtil.allocateAnalysisCase(slc);
					mExistData.Add(slc.ID);
				}
			}
		}
		/// <summary>
		/// Unique identifier of the component.
		/// </summary>
		public override Guid ComponentGuid { get { return new Guid("91875054-1052-48c9-8ee4-38df95938451"); } }
		/// <summary>
		/// Provides an Icon for the component.
		/// </summary>
		protected override System.Drawing.Bitmap Icon { get { return Properties.Resources.TributoryLoad; } }
		/// <summary>
		/// Clears any local object parameters and releases the allocated analysis cases
		/// </summary>
		public override void ClearData()
		{
			// Every recorded case is released and the list is emptied, so a second clear releases
			// nothing.
			foreach(int i in mExistData)
				valroLixUtil.releaseAnalysisCase(i);
			mExistData.Clear();
			base.ClearData();
		}
	}
	/// <summary>
	/// Hidden and kept with its own GUID so existing definitions still load; it shares its name
	/// with fensaNoLoadCaseStatic but has no initial case input.
	/// </summary>
	public class fensaNoLoadCaseStatic_OBSOLETE : valroLixComp
	{
		public fensaNoLoadCaseStatic_OBSOLETE() : base(valroLix.mPref+ "LoadCaseStatic", "ggSLC", "Create Static Load Case", valroLix.mGHCat, valroLix.mGHSubCat + "Loads") { }
		/// <summary>Exposure Level</summary>
		public override GH_Exposure Exposure { get { return GH_Exposure.hidden; } }
		/// <summary>
		/// Inputs 0 to 2 match those of fensaNoLoadCaseStatic, so this solve builds the same case
		/// without any initial case.
		/// </summary>
		protected override void RegisterInputParams(GH_InputParamManager pManager)
		{
            pManager.AddTextParameter("Name", "N", "Name", GH_ParamAccess.item);
			pManager.AddGenericParameter("Struct Load Patterns", "P", "Struct Load Patterns", GH_ParamAccess.list);
			pManager.AddNumberParameter("Load Factors", "F", "Load Case Factors", GH_ParamAccess.list);
			pManager[2].Optional = true;
		}
		protected override void RegisterOutputParams(GH_OutputParamManager pManager)
		{
            pManager.AddGenericParameter("Static Load Case", "C", "Static Load Case", GH_ParamAccess.item);
		}
		protected override void SolveInstance(IGH_DataAccess DA)
		{
			string sCaseName = "";
			if (DA.GetData(0, ref sCaseName))
			{
				List<GH_LoadCase> loadT = new List<GH_LoadCase>();
				if (DA.GetDataList(1, loadT))
				{
					List<double> scaleL = new List<double>();
					DA.GetDataList(2, scaleL);
					List<SAPLoadPattern> loadL = new List<SAPLoadPattern>(loadT.Count);
					List<double> scales = new List<double>(loadT.Count);
					// This uses the same positional pairing as the visible component, so any
					// pattern without a matching factor gets 1.
					for (int i = 0; i < loadT.Count; i++)
					{
						loadL.Add(loadT[i].Value);
						if (i < scaleL.Count)
							scales.Add(scaleL[i]);
						else scales.Add(1);
					}
					SAPLoadCaseStatic slc = new SAPLoadCaseStatic(sCaseName, loadL, scales);
					GH_AnalysisCase ssd = new GH_AnalysisCase(slc);
					DA.SetData(0, ssd);
					valroLixUtil.allocateAnalysisCase(slc);
					mExistData.Add(slc.ID);
				}
			}
		}
		/// <summary>
		/// Unique identifier of the component.
		/// </summary>
		public override Guid ComponentGuid { get { return new Guid("{B13B3F44-C05E-4ED1-9071-CB3F35291ED4}"); } }
		/// <summary>
		/// Provides an Icon for the component.
		/// </summary>
		protected override System.Drawing.Bitmap Icon { get { return Properties.Resources.TributoryLoad; } }
		/// <summary>
		/// Clears any local object parameters and releases the allocated analysis cases
		/// </summary>
		public override void ClearData()
		{
			foreach(int i in mExistData)
				valroLixUtil.releaseAnalysisCase(i);
			mExistData.Clear();
			base.ClearData();
		}
	}
	/// <summary>
	/// Builds a hyperstatic case that depends on an existing linear static case.
	/// </summary>
	public class fensaNoLoadCaseHyperStatic : valroLixComp
	{
		public fensaNoLoadCaseHyperStatic() : base(valroLix.mPref+ "LoadCaseHyperStatic", "ggSLHC", "Create Hyper Static Load Case", valroLix.mGHCat, valroLix.mGHSubCat + "Loads") { }
		/// <summary>Exposure Level</summary>
		public override GH_Exposure Exposure { get { return GH_Exposure.quarternary; } }
		protected override void RegisterInputParams(GH_InputParamManager pManager)
		{
            pManager.AddTextParameter("Name", "N", "Name", GH_ParamAccess.item);
			pManager.AddGenericParameter("Base Case", "P", "Linear Static Base Case", GH_ParamAccess.item);
		}
		protected override void RegisterOutputParams(GH_OutputParamManager pManager)
		{
            pManager.AddGenericParameter("Load Case", "C", "Hyper Static Load Case", GH_ParamAccess.item);
		}
		protected override void SolveInstance(IGH_DataAccess DA)
		{
			string sCaseName = "";
			if (DA.GetData(0, ref sCaseName))
			{
				GH_AnalysisCase ghblc = null;
				if (DA.GetData(1, ref ghblc))
				{
					// Only a SAPLoadCaseStatic is accepted as the base case. Anything else raises
					// an error and returns before any output or allocation.
					if (!(ghblc.Value is SAPLoadCaseStatic))
					{
						AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Base case not identifed as linear static");
						return;
					}
					// The base case is passed by its Name, not as an object.
					SAPLoadCaseHyperStatic slc = new SAPLoadCaseHyperStatic(sCaseName, ghblc.Value.Name);
					GH_AnalysisCase ssd = new GH_AnalysisCase(slc);
					DA.SetData(0, ssd);
					valroLixUtil.allocateAnalysisCase(slc);
					mExistData.Add(slc.ID);
				}
			}
		}
		/// <summary>
		/// Unique identifier of the component.
		/// </summary>
		public override Guid ComponentGuid { get { return new Guid("88ef458a-a513-4cdf-a254-2c59fc486d4d"); } }
		/// <summary>
		/// Provides an Icon for the component.
		/// </summary>
		protected override System.Drawing.Bitmap Icon { get { return Properties.Resources.TributoryLoad; } }
		/// <summary>
		/// Clears any local object parameters and releases the allocated analysis cases
		/// </summary>
		public override void ClearData()
		{
			// This index loop releases each recorded ID, as the other components' foreach loops
			// do, before the list is cleared.
			for (int i = 0; i < mExistData.Count; i++)
				valroLixUtil.releaseAnalysisCase(mExistData[i]);
			mExistData.Clear();
			base.ClearData();
		}
	}
}
