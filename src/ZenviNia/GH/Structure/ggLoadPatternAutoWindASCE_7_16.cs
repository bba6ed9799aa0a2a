/*
 * A Grasshopper component builds an ASCE 7-16 auto-wind load pattern from seventeen inputs.
 * RegisterInputParams ties three integer inputs to enum names. Once a name is present,
 * SolveInstance creates a SAPLoadPatternAutoWindASCE7 and copies each input into one of its
 * properties in turn. The pattern is output as a GH_LoadCase and registered through
 * valroLixUtil.allocateLoadCase, and its ID is kept in the inherited mExistData list. ClearData
 * releases every recorded ID and empties that list.
 */
using ZenviNia.Structure;
using System;
using Grasshopper;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Data;
using Grasshopper.Kernel.Parameters;
using Rhino.Geometry;
using ZenviNia.Structure.SAP;

namespace ZenviNia.GH.Structure
{
	/// <summary>
	/// Defines a ggLoadPatternAutoWindASCE_7_16 component.
	/// </summary>
	public class ggLoadPatternAutoWindASCE_7_16 : valroLixComp
	{
		/// <summary>
		/// Initializes a new instance of the ggLoadPatternAutoWindASCE_7_16 class.
		/// </summary>   
		public ggLoadPatternAutoWindASCE_7_16() :base(valroLix.mPref+ "LoadPatternAutoWindASCE7", "ggLPAWASCE7", "Create Load Pattern AutoWind ASCE 7-16", valroLix.mGHCat, valroLix.mGHSubCat+ "Loads") { }
		/// <summary>Exposure Level</summary>
		public override GH_Exposure Exposure { get { return GH_Exposure.primary; } }
		/// <summary>Input Parameters</summary>
		protected override void RegisterInputParams(GH_InputParamManager pManager)
		{
            pManager.AddTextParameter("Name", "N", "Name", GH_ParamAccess.item);
			// The enum names go into the input description and are also bound to the integer input
			// that follows. The index passed to setIntParameterWithEnum must match that input's
			// position, here 1.
			string[] arComps = Enum.GetNames(typeof(SAPLoadPatternAutoWindASCE7.SourceWindExposure));
			pManager.AddIntegerParameter("Exposure", "E", "Exposure Type " + valroLixBasic.summarizeEnum(arComps), GH_ParamAccess.item, 0);
			valroLixBasic.setIntParameterWithEnum(pManager[1] as Param_Integer, arComps);
			pManager.AddNumberParameter("DirAngle", "A", "DirAngle This item applies only when ExposureFrom Rigid Diaphragms", GH_ParamAccess.item, 0);
			pManager.AddNumberParameter("Cpw", "W", "The windward coefficient, Cpw. This item applies only when ExposureFrom Rigid Diaphragms", GH_ParamAccess.item, 0.8);
			pManager.AddNumberParameter("Cpl", "L", "The leeward coefficient, Cpl. This item applies only when ExposureFrom Rigid Diaphragms", GH_ParamAccess.item, 0.5);
			arComps = Enum.GetNames(typeof(SAPLoadPatternAutoWindASCE7.Case));
			pManager.AddIntegerParameter("Case", "C", "Case " + valroLixBasic.summarizeEnum(arComps), GH_ParamAccess.item, 0);
			// arComps is reused for each enum; index 5 is the Case input just added.
			valroLixBasic.setIntParameterWithEnum(pManager[5] as Param_Integer, arComps);
			pManager.AddNumberParameter("e1", "E", "This is the value e1 in ASCE7-16 Figure 27.3-8. This item applies only when ExposureFrom Rigid Diaphragms", GH_ParamAccess.item, 0);
			pManager.AddNumberParameter("e2", "E", "This is the value e1 in ASCE7-16 Figure 27.3-8. This item applies only when ExposureFrom Rigid Diaphragms", GH_ParamAccess.item, 0);
			pManager.AddNumberParameter("Speed", "S", "The wind speed in miles per hour.", GH_ParamAccess.item);
			arComps = Enum.GetNames(typeof(SAPLoadPatternAutoWindASCE7.ExposureType));
			pManager.AddIntegerParameter("Exposure", "E", "Exposure Category " + valroLixBasic.summarizeEnum(arComps), GH_ParamAccess.item, 0);
			// Index 9 is the exposure category input. Adding or moving an input shifts every index
			// used here and in SolveInstance.
			valroLixBasic.setIntParameterWithEnum(pManager[9] as Param_Integer, arComps);
			pManager.AddNumberParameter("ElevationFactor", "E", "Ground Elevation factor", GH_ParamAccess.item, 1);
			pManager.AddNumberParameter("Topographic", "T", "Kzt Topographic factor", GH_ParamAccess.item, 1);
			pManager.AddNumberParameter("GustFactor", "G", "The gust effect factor", GH_ParamAccess.item, 2);
			pManager.AddNumberParameter("Direction", "D", "Kd directionality factor.", GH_ParamAccess.item, 1);
			pManager.AddNumberParameter("SolidGrossRatio", "R", "The solid area divided by gross area ratio for open frame structure loading. This item applies only when the loading is from open structure wind loading", GH_ParamAccess.item, 1);
			pManager.AddGenericParameter("Top Story", "T", "Top Building Story in which to apply Load Pattern. Defaults to the Top most building story", GH_ParamAccess.item);
			pManager.AddGenericParameter("Btm Story", "B", "Btm Building Story in which to apply Load Pattern. Defaults to the building story closest to Elevation Zero", GH_ParamAccess.item);
			// Inputs 15 and 16, the story bounds, are optional; every other input is either
			// required or carries a default.
			pManager[15].Optional = pManager[16].Optional = true;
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
			string sName = "";

			if (DA.GetData(0, ref sName))
			{
				// The pattern is created from the name alone, and every other setting is assigned
				// afterwards from the inputs.
				SAPLoadPatternAutoWindASCE7 lp = new SAPLoadPatternAutoWindASCE7(0, sName);
				// iTmp is reused for both enum inputs, 1 and 9.
				int iTmp = 0, iCase = 0;
				DA.GetData(1, ref iTmp);
				// The integer is cast to SourceWindExposure. Any exception from the assignment is
				// swallowed, which leaves whatever ExposureFrom the constructor set.
				try { lp.ExposureFrom = (SAPLoadPatternAutoWindASCE7.SourceWindExposure)iTmp; }catch(Exception) { }
				// These locals stand only if a read fails, because the registered defaults
				// normally fill each input; Cpw, for example, arrives as 0.8, not 0.
				double dbl = 0, dbl1 = 0, dbl2 = 0, dbl3 = 0, dbl4 = 0, dbl5 = 0, dbl6 = 0, dbl7 = 0, dbl8 = 0, dbl9 = 1, dbl10 = 1;
				DA.GetData(2, ref dbl);
				lp.DirAngle = dbl;
				DA.GetData(3, ref dbl1);
				lp.Cpw = dbl1;
				DA.GetData(4, ref dbl2);
				lp.Cpl = dbl2;
				DA.GetData(5, ref iCase);
				// The case is stored as the raw integer, not cast to the Case enum.
				lp.ASCECase = iCase;
				DA.GetData(6, ref dbl3);
				lp.ExposureCoefficientOne = dbl3;
				DA.GetData(7, ref dbl4);
				lp.ExposureCoefficientTwo = dbl4;
				DA.GetData(8, ref dbl5);
				lp.WindSpeed = dbl5;
				DA.GetData(9, ref iTmp);
				try { lp.Exposure = (SAPLoadPatternAutoWindASCE7.ExposureType)iTmp;	}catch(Exception) { }
				DA.GetData(10, ref dbl9);
				lp.GroundElevationFactor = dbl9;
				DA.GetData(11, ref dbl7);
				// Index 11 is Kzt and index 12 is the gust factor, so dbl7 and dbl6 are filled out
				// of numeric order.
				lp.Kzt = dbl7;
				DA.GetData(12, ref dbl6);
				lp.GustFactor = dbl6;
				DA.GetData(13, ref dbl8);
				lp.Kd = dbl8;
				DA.GetData(14, ref dbl10);
				lp.SolidGrossRatio = dbl10;
				// These new GH_Storey objects are replaced by GetData when a story is connected;
				// otherwise the pattern's story IDs keep their constructor values.
				GH_Storey GHTop = new GH_Storey(), GHBtm = new GH_Storey();
				// Input 15 is registered as Top Story and feeds mTopStoryId, and input 16 feeds
				// mBottomStoryId; the local names GHBtm and GHTop run the other way.
				if (DA.GetData(15, ref GHBtm))
					lp.mTopStoryId = GHBtm.m_Value.ID;
				if (DA.GetData(16, ref GHTop))
					lp.mBottomStoryId = GHTop.m_Value.ID;
				GH_LoadCase ghlp = new GH_LoadCase(lp);
				DA.SetData(0, ghlp);
				// Registration follows output. The ID is recorded only after allocation, so
				// mExistData holds the ID the pattern carries once allocated.
				valroLixUtil.allocateLoadCase(lp);
				mExistData.Add(lp.ID);
			}
		}
		/// <summary>
		/// Unique identifier of the component.
		/// </summary>
		public override Guid ComponentGuid { get { return new Guid("7dc1a622-8f16-4712-abd6-546f555f160f"); } }
		/// <summary>Provides an Icon for the component.</summary>
		protected override System.Drawing.Bitmap Icon { get { return Properties.Resources.TributoryLoad; } }
		/// <summary>Clears any local object parameters and releases the allocated load patterns</summary>
		public override void ClearData()
		{
			// Each recorded ID is released and the list is cleared, so the same IDs are not
			// released twice.
			foreach (int a in mExistData)
				valroLixUtil.releaseLoadCase(a);
			mExistData.Clear();
			base.ClearData();
		}
	}
}
