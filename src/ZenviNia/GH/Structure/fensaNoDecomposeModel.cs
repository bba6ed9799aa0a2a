/*
 * Splits a solved or imported structural model into separate Grasshopper outputs: nodes, frame and
 * area elements, materials, properties, load patterns, cases, combinations, constraints, groups,
 * grid axes and building stories. The work runs only when the button fires or the Active input is
 * true. The model input is then checked for null and passed straight through. Every list is filled
 * by valroLixUtil.extractModelCOM, which is not given that model. Each filled list is wrapped
 * element by element in its GH_ wrapper and written to the output slot registered for it.
 */
using System;
using System.Collections.Generic;
using GH_IO;
using GH_IO.Serialization;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Parameters;
using ZenviNia.GGRhino;

using ZenviNia.Structure;
using ZenviNia.Structure.SAP;
using Grasshopper.Kernel.Types;
using Rhino.Geometry;
using ZenviNia.Structure.Elements;
using ZenviNia.Structure.Props;
using static ZenviNia.Structure.BuildingStory;
using System.Drawing;
using ZenviNia.Structure.StructLoads;
using ZenviNia.Structure.StructLists;
using System.Linq;

namespace ZenviNia.GH.Structure
{
	public class fensaNoDecomposeModel : valroLixButtonComponentSolveBase, valroLixImportModel
	{
		public fensaNoDecomposeModel() : base(valroLix.mPref + "ModelDecompose", "ggMD", "Decompose Model after solve or import", valroLix.mGHCat, valroLix.mGHSubCat) { }
		public override GH_Exposure Exposure { get { return GH_Exposure.primary | GH_Exposure.obscure; } }
		public override string getButtonText() { return "Decompose " + ggPluginBasic.mStrModelType; }
		/// <summary>
		/// Model has no default and Active defaults to false, so without a true Active the
		/// component waits for its button.
		/// </summary>
		protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
		{
			pManager.AddGenericParameter("Model", "M", "Model Output typically from Solve Component where nodes and finite elements might be added", GH_ParamAccess.item);
			pManager.AddBooleanParameter("Active", "A", "Set to True to override button function", GH_ParamAccess.item, false);
		}
		/// <summary>
		/// SolveInstance writes by index, and each index is fixed by the order of these calls: 10
		/// is Constraints, 11 Groups, 12 Axis and 13 Building Stories, so any change here must be
		/// matched there.
		/// </summary>
		protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
		{
			pManager.AddGenericParameter("Model", "M", "The application Model COM/API Object which can be wired into the Analysis or Design Component", GH_ParamAccess.item);
			pManager.AddGeometryParameter("Points", "P", "Structural Model Points", GH_ParamAccess.list);
			pManager.AddGeometryParameter("Frame Elements", "F", "Frame Elements", GH_ParamAccess.list);
			pManager.AddGeometryParameter("Area Elements", "A", "Area Elements", GH_ParamAccess.list);

			pManager.AddGenericParameter("Material", "M", "Materials", GH_ParamAccess.list);
			pManager.AddGenericParameter("Frame Properties", "F", "Frame Properties", GH_ParamAccess.list);
			pManager.AddGenericParameter("Area Properties", "A", "Area Properties", GH_ParamAccess.list);
			pManager.AddGenericParameter("Load Patterns", "P", "Load Patterns", GH_ParamAccess.list);
			pManager.AddGenericParameter("Load Cases", "C", "Load Cases", GH_ParamAccess.list);
			pManager.AddGenericParameter("Load Combinations", "C", "Load Combinations", GH_ParamAccess.list);
			pManager.AddGenericParameter("Constraints", "C", "Constraints NOT IMPLEMENTED YET", GH_ParamAccess.list);
			pManager.AddGenericParameter("Groups", "G", "Groups", GH_ParamAccess.list);
			pManager.AddGenericParameter("Axis", "Axis", "Axis", GH_ParamAccess.list);
			pManager.AddGeometryParameter("Building Stories", "Building Stories", "Building Stories of the model", GH_ParamAccess.list);
		}
		protected override void SolveInstance(IGH_DataAccess DA)
		{
			bool active = false;
			GH_StructModel ghModel = null;
			DA.GetData(0, ref ghModel);
			// ButtonActivate() sits first in the condition below, so it is called whether or not
			// Active is true.
			if (DA.GetData(1, ref active) && active)
				mEnabled = true;
			if (ButtonActivate() ||active)
			{
				// The null check happens only inside the active branch; a missing model ends the
				// solve with an error and sets no output.
				if (ghModel == null)
				{
					AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "No Model provided!");
					return;
				}
				List<StructNode> nodes = new List<StructNode>();
				List<IStructBeam> frames = new List<IStructBeam>();
				List<SAPArea> fes = new List<SAPArea>();
				List<StructMaterial> materials = new List<StructMaterial>();
				List<StructPropSec> proSecs = new List<StructPropSec>();
				List<Struct2DProp> structProps = new List<Struct2DProp>();
				List<StructList> slists = new List<StructList>();
				List<StructLoadCaseCombination> combos = new List<StructLoadCaseCombination>();
				List<SAPLoadPattern> pats = new List<SAPLoadPattern>();
				List<SAPLoadCase> cases = new List<SAPLoadCase>();
				List<string> messages = new List<string>();
				List<SAPConstraint> diaphragms = new List<SAPConstraint>();
				List<BuildingStory> Storeys = new List<BuildingStory>();
				List<SAPGridAxis> stAxes = new List<SAPGridAxis>();
				// Every list starts empty and is filled in place, and messages collects problems
				// met during extraction; ghModel is not passed to this call.
				valroLixUtil.extractModelCOM(nodes, frames, fes, materials, proSecs, structProps, slists, stAxes, Storeys, diaphragms, pats, cases, combos, messages);

				// These are reported as errors, yet the outputs below are still set from whatever
				// was extracted.
				foreach (string st in messages)
					AddRuntimeMessage(GH_RuntimeMessageLevel.Error, st);

				DA.SetData(0, ghModel);
				DA.SetDataList(1, nodes.ConvertAll(x => new GH_Node(x)));
				DA.SetDataList(2, frames.ConvertAll(x => new GH_Beam(x)));
				DA.SetDataList(3, fes.ConvertAll(x => new GH_SAPArea(x)));
				DA.SetDataList(4, materials.ConvertAll(x => new GH_StructMaterial(x)));
				DA.SetDataList(5, proSecs.ConvertAll(x => new GH_StructPropSec(x)));
				DA.SetDataList(6, structProps.ConvertAll(x => new GH_Struct2dProp(x)));
				DA.SetDataList(7, pats.ConvertAll(x => new GH_LoadCase(x)));
				DA.SetDataList(8, cases.ConvertAll(x => new GH_AnalysisCase(x)));
				DA.SetDataList(9, combos.ConvertAll(x => new GH_LoadCaseCombo(x)));
				// Groups (slists) go to slot 11 and constraints to slot 10; the calls run out of
				// index order, but each index matches its registration.
				DA.SetDataList(11, slists.ConvertAll(x => new GH_List(x)));
				// Each constraint is cast with as, so one that is not a SAPConstraintDiaphragm is
				// handed to GH_Diaphragm as null.
				DA.SetDataList(10, diaphragms.ConvertAll(x => new GH_Diaphragm(x as SAPConstraintDiaphragm)));
				DA.SetDataList(12, stAxes.ConvertAll(x => new GH_StructAxis(x)));
				DA.SetDataList(13, Storeys.ConvertAll(x => new GH_Storey(x)));
			}
		}

		public override bool Write(GH_IWriter writer)
		{
			return base.Write(writer);
		}
		/// <summary>
		/// Grasshopper identifies this component type by this fixed GUID.
		/// </summary>
		public override Guid ComponentGuid { get { return new Guid("5d3de46c-9728-414f-8e44-0b150a36be21"); } }
		protected override System.Drawing.Bitmap Icon { get { return Properties.Resources.GWAExtract; } }
	}
}
