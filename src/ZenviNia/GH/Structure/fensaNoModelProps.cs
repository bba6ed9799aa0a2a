/*
 * Builds the analysis option objects that attach to a model file. Two components each build one
 * part. The P-Delta component turns a method index, load patterns, scale factors and a tolerance
 * into SAPModelPDeltaOptions. The auto mesh component turns a floor mesh option, two flags and two
 * sizes into SAPModelAutoMeshOptions. Their wrapped outputs are wired into the options component,
 * which copies whichever of the two it receives into one SAPModelOptions and outputs it as
 * GH_ModelOptions.
 */
using System;
using System.Collections.Generic;
using GH_IO.Serialization;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Parameters;
using Grasshopper.Kernel.Types;
using Rhino.Geometry;
using ZenviNia.GGRhino;
using ZenviNia.Structure;
using ZenviNia.Structure.SAP;


namespace ZenviNia.GH.Structure
{
	public class fensaNoModelOptions : valroLixCompProject
	{
		public fensaNoModelOptions() : base(valroLix.mPref + "ModelOptions", "ggFO", "Additional analysis option that can be set to the associated " + valroLix.mPref + "Model File.") { }
		public override GH_Exposure Exposure { get { return GH_Exposure.secondary; } }
		protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
		{
			pManager.AddGenericParameter("P-Delta Options", "P", "Model P-Delta Options", GH_ParamAccess.item);
			pManager.AddGenericParameter("Auto Mesh Options", "M", "Model Automatic mesh options for floors and slabs", GH_ParamAccess.item);
			// Both inputs are optional; a missing one leaves that field of SAPModelOptions as its
			// constructor set it.
			pManager[0].Optional = pManager[1].Optional = true;
		}
		protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
		{
			pManager.AddGenericParameter("Model Options", "O", "Misc Model File Options", GH_ParamAccess.item);
		}

		protected override void SolveInstance(IGH_DataAccess DA)
		{
			ZenviNia.Structure.SAP.SAPModelOptions res = new SAPModelOptions();
			GH_FilePDeltaOptions pd = null;
			GH_FileMeshOptions mesh = null;
			// GetData fails on an empty input, so each field is assigned only when its wire
			// carries data, and only the wrapper's Value is stored.
			if (DA.GetData(0, ref pd))
				res.mPDeltaOptions = pd.Value;
			if (DA.GetData(1, ref mesh))
				res.mAutoMeshOptions = mesh.Value;
			DA.SetData(0, new GH_ModelOptions(res));
		}

		public override Guid ComponentGuid { get { return new Guid("{3E06ADC4-13CC-434B-BDFD-BF5CA7A17155}"); } }
		protected override System.Drawing.Bitmap Icon { get { return Properties.Resources.props; } }
	}
	public class fensaNoModelPDeltaOptions : GH_Component
	{
		public fensaNoModelPDeltaOptions() : base(valroLix.mPref + "ModelP-DeltaOptions", "ggPDO", "Model P-Delta Options" + ". P-Delta Options are specified into the Model File Options of the Bake Component.", valroLix.mGHCat, valroLix.mGHSubCat) { }
		public override GH_Exposure Exposure { get { return GH_Exposure.secondary; } }
		protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
		{
			// The enum names feed both the description and the named values of the integer input,
			// so the picked index is the enum's underlying value, defaulting to 0.
			string[] names = Enum.GetNames(typeof(SAPModelPDeltaOptions.PDELTAOPTS));
			pManager.AddIntegerParameter("P-Delta Method", "M", "P-Delta Automation Method: " + valroLixBasic.summarizeEnum(names), GH_ParamAccess.item, 0);
			valroLixBasic.setIntParameterWithEnum(pManager[0] as Param_Integer, names);
			pManager.AddGenericParameter("Load Patterns", "P", "Acceleration Factor", GH_ParamAccess.list);
			pManager.AddNumberParameter("Scale Factor", "F", "Scale Factor", GH_ParamAccess.list);
			// This default equals the fallback tolerance set in SolveInstance.
			pManager.AddNumberParameter("Convergence Tolerance", "C", "Convergence Tolerance", GH_ParamAccess.item, 0.0001);
			// Patterns and scales are optional because only the Iterative_Loads method reads them.
			pManager[1].Optional = pManager[2].Optional = true;

		}
		protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
		{
			pManager.AddGenericParameter("P-Delta Options", "P", "Model P-Delta Options", GH_ParamAccess.item);
		}

		protected override void SolveInstance(IGH_DataAccess DA)
		{
			int iOpt = 0;
			DA.GetData(0, ref iOpt);
			SAPModelPDeltaOptions.PDELTAOPTS opt = SAPModelPDeltaOptions.PDELTAOPTS.None;
			// Casting an int to an enum does not check its range, so an index outside the named
			// values passes through as that number.
			try { opt = (SAPModelPDeltaOptions.PDELTAOPTS)iOpt; }
			catch (Exception) { }
			List<string> patterns = null;
			List<double> scales = null;
			double tolerance = 0.0001;
			List<GH_LoadCase> pats = new List<GH_LoadCase>();
			List<double> Scales = new List<double>();
			// For any other method, patterns and scales stay null and tolerance stays 0.0001, even
			// when those inputs are wired.
			if (opt == SAPModelPDeltaOptions.PDELTAOPTS.Iterative_Loads)
			{
				if (DA.GetDataList(1, pats))
				{
					if (DA.GetDataList(2, Scales))
					{
						// Only each load case's Name is kept, in input order, so pattern i pairs
						// with scale i.
						patterns = pats.ConvertAll(x => x.Value.Name);
						scales = Scales;
						// A length mismatch is only a warning; for example, 3 patterns and 2
						// scales still reach the constructor unchanged.
						if (patterns.Count != scales.Count)
							AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, "Patterns and Scales Lists are NOT Equal in Length");
					}
					else
						AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, "Provide Scale Factors");
				}
				else
					AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, "Provide Load Patterns and Scale Factors");
				// Under Iterative_Loads the tolerance is read even when the lists were missing.
				DA.GetData(3, ref tolerance);
			}
			SAPModelPDeltaOptions res = new SAPModelPDeltaOptions(opt, patterns, scales, tolerance);
			DA.SetData(0, new GH_FilePDeltaOptions(res));
		}

		public override bool Write(GH_IWriter writer)
		{
			return base.Write(writer);
		}
		public override Guid ComponentGuid { get { return new Guid("{D476411E-272B-4A9C-B115-E98642742071}"); } }
		protected override System.Drawing.Bitmap Icon { get { return valroLix.mBeamAtt; } }
	}
	public class fensaNoModelAutoMeshOptions : GH_Component
	{
		public fensaNoModelAutoMeshOptions() : base(valroLix.mPref + "ModelAutomaticMeshOptions", "ggAMO", " File Automatic Meshing Options" + ". File Meshing Options are specified into the File Options of the Bake Component.", valroLix.mGHCat, valroLix.mGHSubCat) { }
		public override GH_Exposure Exposure { get { return GH_Exposure.secondary; } }
		protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
		{
			string[] names = Enum.GetNames(typeof(SAPModelAutoMeshOptions.FLOORMESHOPTION));
			pManager.AddIntegerParameter("Auto Mesh Floors", "M", "Floor Mesh Option: " + valroLixBasic.summarizeEnum(names), GH_ParamAccess.item, 1);
			valroLixBasic.setIntParameterWithEnum(pManager[0] as Param_Integer, names);
			pManager.AddBooleanParameter("Use Localized", "L", "Use Localized Meshing", GH_ParamAccess.item, true);
			pManager.AddBooleanParameter("Merge Joints", "M", "Merge Joints", GH_ParamAccess.item, true);
			// The size defaults are fixed when the inputs are registered, using the factor at that
			// moment; a factor of 1000, for example, makes both inputs show 1200.
			double lengthFactor = GGRhino.GGRhino.mScaleToCAD;
			pManager.AddNumberParameter("Floor Max Mesh Size", "FS", "Maximum Mesh Size for Auto Floor Meshing", GH_ParamAccess.item, 1.2 * lengthFactor);
			pManager.AddNumberParameter("Wall Max Mesh Size", "WS", "Maximum Mesh Size for Auto Wall Meshing", GH_ParamAccess.item, 1.2 * lengthFactor);
		}
		protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
		{
			pManager.AddGenericParameter("Auto Mesh Options", "O", "Auto Mesh Options for the Model", GH_ParamAccess.item);
		}

		protected override void SolveInstance(IGH_DataAccess DA)
		{
			// These starting values matter only if a GetData call fails, since every input has a
			// default.
			double FloorSize = 1, WallSize = 1;
			bool localized = true, mergejoints = true;
			int iOpt = 1;
			DA.GetData(0, ref iOpt);
			SAPModelAutoMeshOptions.FLOORMESHOPTION opt = SAPModelAutoMeshOptions.FLOORMESHOPTION.General;
			// As with the P-Delta method, the cast keeps any integer, named or not, and it
			// replaces the General fallback.
			try { opt = (SAPModelAutoMeshOptions.FLOORMESHOPTION)iOpt; }
			catch (Exception) { }
			DA.GetData(1, ref localized);
			DA.GetData(2, ref mergejoints);
			DA.GetData(3, ref FloorSize);
			DA.GetData(4, ref WallSize);
			// The sizes come in CAD units (their defaults are 1.2 model units scaled to CAD) and go on in model units.
			double fini = GGRhino.GGRhino.mScaleFromCAD;
			// Both sizes are scaled by the same factor; a floor size of 2 with a factor of 0.001
			// reaches the options as 0.002.
			SAPModelAutoMeshOptions res = new SAPModelAutoMeshOptions(opt, localized, mergejoints, FloorSize * fini, WallSize * fini);
			DA.SetData(0, new GH_FileMeshOptions(res));
		}

		public override bool Write(GH_IWriter writer)
		{
			return base.Write(writer);
		}
		public override Guid ComponentGuid { get { return new Guid("{902ED83D-B9AA-4F75-BA09-1F50EA734CE3}"); } }
		protected override System.Drawing.Bitmap Icon { get { return valroLix.mBeamAtt; } }
	}
}
