/*
 * Two Grasshopper components build a user-coefficient auto-seismic load pattern.
 * fensaNoAutoSeismicEccOverwrite turns a story, a diaphragm and a length into one
 * SAPEccentricityOverride wrapped in a GH_EccentricityOverwrite. A list of these feeds input 12 of
 * ggLoadPatternAutoSeismicUserCoeff, which unwraps them. That component reads the direction flags,
 * the coefficients and the optional story bounds, builds a SAPLoadPatternAutoSeismicUserCoeff,
 * outputs it as a GH_LoadCase and registers it through valroLixUtil.allocateLoadCase. Each
 * registered ID is kept in the inherited mExistData list so that ClearData can release it.
 */
using ZenviNia.Structure;
using System;
using System.Collections.Generic;
using Grasshopper;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Data;
using Rhino.Geometry;
using ZenviNia.Structure.SAP;

namespace ZenviNia.GH.Structure
{
	/// <summary>
	/// Defines a ggLoadPatternAutoSeismicUserCoeff component.
	/// </summary>
	public class ggLoadPatternAutoSeismicUserCoeff : valroLixComp
	{
		/// <summary>
		/// Initializes a new instance of the ggLoadPatternAutoSeismicUserCoeff class.
		/// </summary>   
		public ggLoadPatternAutoSeismicUserCoeff() :base(valroLix.mPref+ "LoadPatternAutoSeismicUserCoeff", "ggLPASUC", "Create Load Pattern AutoSeismic User Coefficient", valroLix.mGHCat, valroLix.mGHSubCat+ "Loads") { }
		/// <summary>Exposure Level</summary>
		public override GH_Exposure Exposure { get { return GH_Exposure.secondary; } }
		/// <summary>Input Parameters</summary>
		protected override void RegisterInputParams(GH_InputParamManager pManager)
		{
            // Input order fixes the indices SolveInstance reads: 0 is the name, 1 to 6 are the
            // direction and eccentricity flags, 7 is C, 8 is K, 9 is the eccentricity ratio, and
            // 10 to 12 are the story bounds and the overrides.
            pManager.AddTextParameter("Name", "N", "Name", GH_ParamAccess.item);
			pManager.AddBooleanParameter("XDir", "X", "Include Global X", GH_ParamAccess.item, true);
			pManager.AddBooleanParameter("XDirPosEcc", "XP", "Global X with positive Eccentricity", GH_ParamAccess.item, true);
			pManager.AddBooleanParameter("XDirNegEcc", "XN", "Global X with negative Eccentricity", GH_ParamAccess.item, true);
            pManager.AddBooleanParameter("YDir", "Y", "Include Global Y", GH_ParamAccess.item, true);
			pManager.AddBooleanParameter("XDirPosEcc", "YP", "Include Global Y with positive Eccentricity", GH_ParamAccess.item, true);
			pManager.AddBooleanParameter("XDirNegEcc", "YN", "Include Global X or Global Y if false", GH_ParamAccess.item, true);
            pManager.AddNumberParameter("Base Shear Coeff", "C", "Base Shear Coeff", GH_ParamAccess.item, 0.1);
            pManager.AddNumberParameter("Building Height Exp", "K", "Building Height Exp", GH_ParamAccess.item, 1);
            pManager.AddNumberParameter("Eccentricity", "E", "The eccentricity ratio that applies to all diaphragms.", GH_ParamAccess.item, 0.05);
			pManager.AddGenericParameter("Top Story", "T", "Top Building Story in which to apply Load Pattern. Defaults to the Top most building story", GH_ParamAccess.item);
			pManager.AddGenericParameter("Btm Story", "B", "Btm Building Story in which to apply Load Pattern. Defaults to the building story closest to Elevation Zero", GH_ParamAccess.item);
			pManager.AddGenericParameter("Ecc Overwrites", "O", "Eccentricity overwrite for particular levels. Ensure the levels is within the range provided", GH_ParamAccess.list);
			// Indices 10, 11 and 12 are the top story, the bottom story and the override list;
			// marking them optional lets the component solve when they are left unconnected.
			pManager[10].Optional = pManager[11].Optional = pManager[12].Optional = true;
		}
		/// <summary>Output Parameters</summary>
		protected override void RegisterOutputParams(GH_OutputParamManager pManager)
		{
            pManager.AddGenericParameter("LoadPattern", "P", "Structural Load Pattern", GH_ParamAccess.item);
		}
		/// <summary>This is the method that actually does the work.</summary>
		/// <param name="DA">The DA object is used to retrieve from inputs and store in outputs.</param>
		protected override void SolveInstance(IGH_DataAccess DA)
		{
            // This Blank-level message is posted on every solve, whatever the inputs.
            AddRuntimeMessage(GH_RuntimeMessageLevel.Blank, "XXX THIS COMPONENT WILL ONLY WORK WITH ETABSv18 AND LATER");

			// These starting values matter only if a read fails, because the registered defaults
			// normally fill each input; C therefore arrives as 0.1, not the 0.05 set here.
			bool XDir = true, XDirPosEcc = true, XDirNegEcc = true, YDir = true, YDirPosEcc = true, YDirNegEcc = true;
			double Ecc = 0.05, K = 1, C = 0.05;
            GH_Storey GHBtm = null, GHTop = null;
            // The story IDs stay 0 when the optional story inputs are empty, and the load pattern
            // then receives 0.
            int BtmID = 0, TopID = 0;
            List<SAPEccentricityOverride> EccOverride = new List<SAPEccentricityOverride>();
			List<GH_EccentricityOverwrite> GHEccOverride = new List<GH_EccentricityOverwrite>();

			string sName = "";

			// Without a name, nothing is read, output or allocated in this solve.
			if (DA.GetData(0, ref sName))
			{
				DA.GetData(1, ref XDir);
				DA.GetData(2, ref XDirPosEcc);
 				DA.GetData(3, ref XDirNegEcc);
				DA.GetData(4, ref YDir);
				DA.GetData(5, ref YDirPosEcc);
				DA.GetData(6, ref YDirNegEcc);
				DA.GetData(7, ref C);
                DA.GetData(8, ref K);
				DA.GetData(9, ref Ecc);
				if (DA.GetData(10, ref GHTop))
					TopID = GHTop.m_Value.ID;
				if (DA.GetData(11, ref GHBtm))
					BtmID = GHBtm.m_Value.ID;
				// When the list input is empty, the override list stays empty; otherwise each
				// wrapper is unwrapped to its SAPEccentricityOverride.
				if (DA.GetDataList(12, GHEccOverride))
					EccOverride = GHEccOverride.ConvertAll(b=>b.Value);
				// The constructor arguments follow a different order from the inputs: Ecc comes
				// before the story IDs, BtmID comes before TopID, and C and K come ahead of the
				// override list.
				SAPLoadPatternAutoSeismicUserCoeff lp = new SAPLoadPatternAutoSeismicUserCoeff(0, sName, XDir, XDirPosEcc, XDirNegEcc, YDir, YDirPosEcc, YDirNegEcc, Ecc, BtmID, TopID, C, K, EccOverride);
				GH_LoadCase ghlp = new GH_LoadCase(lp);
				DA.SetData(0, ghlp);
				// The pattern is registered after it is set on the output. Its ID is recorded only
				// after allocation, so mExistData holds the ID the pattern carries once allocated.
				valroLixUtil.allocateLoadCase(lp);
				mExistData.Add(lp.ID);
			}
		}
		/// <summary>Clears any local object parameters and releases the allocated load patterns</summary>
		public override void ClearData()
		{
			// Every ID recorded during solves is released. The list is then emptied so that a
			// later clear does not release the same IDs again.
			foreach (int a in mExistData)
				valroLixUtil.releaseLoadCase(a);
			mExistData.Clear();
			base.ClearData();
		}
		/// <summary>
		/// Unique identifier of the component.
		/// </summary>
		public override Guid ComponentGuid { get { return new Guid("{92A270DF-E193-438B-94F4-2838DBB901F1}"); } }
		/// <summary>Provides an Icon for the component.</summary>
		protected override System.Drawing.Bitmap Icon { get { return Properties.Resources.TributoryLoad; } }
	}
	/// <summary>
	/// This component derives from GH_Component rather than valroLixComp, allocates nothing and has
	/// no ClearData override. Its GH_EccentricityOverwrite output is the type that input 12 of the
	/// load pattern component unwraps.
	/// </summary>
	public class fensaNoAutoSeismicEccOverwrite : GH_Component
	{
		/// <summary>
		/// Initializes a new instance of the fensaNoAutoSeismicEccOverwrite class.
		/// </summary>
		public fensaNoAutoSeismicEccOverwrite() :base(valroLix.mPref+ "AutoSeismicEccOverwrite", "ggASEO", "Create a Eccentricity Override to be applied to a Auto Seismic Load Pattern", valroLix.mGHCat, valroLix.mGHSubCat+ "Loads") { }
		/// <summary>Exposure Level</summary>
		public override GH_Exposure Exposure { get { return GH_Exposure.secondary; } }
		/// <summary>Provides an Icon for the component.</summary>
		protected override System.Drawing.Bitmap Icon { get { return Properties.Resources.TributoryLoad; } }
		/// <summary>Input Parameters</summary>
		protected override void RegisterInputParams(GH_InputParamManager pManager)
		{
			pManager.AddGenericParameter("Story", "S", "Story for Overwrite to be applied to", GH_ParamAccess.item);
			pManager.AddGenericParameter("Diaphragm", "D", "Diaphragm for Overwrite to be applied to", GH_ParamAccess.item);
			pManager.AddNumberParameter("Overwrite Length", "L", "The damping ratio for the function", GH_ParamAccess.item, 0.05);
		}
		/// <summary>Output Parameters</summary>
		protected override void RegisterOutputParams(GH_OutputParamManager pManager)
		{
			pManager.AddGenericParameter("Ecc Overwrite", "S", "Eccentricity Overwrite for a Auto Seismic Load Pattern", GH_ParamAccess.item);
		}
		/// <summary>This is the method that actually does the work.</summary>
		/// <param name="DA">The DA object is used to retrieve from inputs and store in outputs.</param>
		protected override void SolveInstance(IGH_DataAccess DA)
		{
			GH_Storey GHSt = null;
            GH_Diaphragm GHDiaph = null;
			double part = 0.05;
			// Both the story and the diaphragm must be supplied; if either is missing, no override
			// is output.
			if (DA.GetData(0, ref GHSt) && DA.GetData(1, ref GHDiaph))
			{
				DA.GetData(2, ref part);
				// The length is multiplied by the shared CAD scale factor before it is stored. For
				// example, L = 0.05 with a factor of 1000 stores 50, and a factor of 1 leaves it
				// unchanged.
				double scale = ZenviNia.GGRhino.GGRhino.mScaleFromCAD;
				DA.SetData(0, new GH_EccentricityOverwrite(new SAPEccentricityOverride(GHSt.m_Value.ID, GHDiaph.Value.ID, part * scale)));
			}
		}
		/// <summary>
		/// Unique identifier of the component.
		/// </summary>
		public override Guid ComponentGuid { get { return new Guid("{A5F68F2A-DC2E-4BED-9E1F-23C7A9015DDA}"); } }
	}
}
