/*
 * Converts a model file at a given source path into an IFC file through valroLixUtil.ExportToIFC
 * and outputs the string that call returns. The component is hidden and does nothing unless
 * Enabled is true and a source path is read. The remaining inputs then choose the IFC schema, the
 * output path, whether structural analysis data is generated and whether adjacent curve elements
 * are merged.
 */
using System;
using System.IO;

using Grasshopper.Kernel;
using Grasshopper.Kernel.Parameters;
using Grasshopper.Kernel.Types;
using GH_IO;
using GH_IO.Serialization;
using ZenviNia.GGRhino;

using ZenviNia.Ifc;
using ZenviNia.Structure;
using ZenviNia.Structure.SAP;
using ZenviNia.Structure.Elements;
using ZenviNia.Structure.StructLoads;
using ZenviNia.Structure.StructLists;
using ZenviNia.Structure.Props;

namespace ZenviNia.GH.Structure
{
	public class ggConvertToIfc : valroLixSolveBase
	{
		protected override System.Drawing.Bitmap Icon { get { return Properties.Resources.logo_ifc24x24; } }
		public ggConvertToIfc() : base(valroLix.mPref + "ConvertToIfc", "ggCTI", "Convert from nominated file path to Ifc", valroLix.mGHCat, valroLix.mGHSubCat) { Hidden = true; }
		public override GH_Exposure Exposure { get { return GH_Exposure.tertiary | GH_Exposure.obscure; } }
		protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
		{
			pManager.AddBooleanParameter("Enabled", "E", "Enabled", GH_ParamAccess.item, false);
			pManager.AddTextParameter("Source", "S", "Source file path (.edb)", GH_ParamAccess.item);
			pManager.AddBooleanParameter("IFC4", "R", "IFC4 schema", GH_ParamAccess.item, true);
			pManager.AddTextParameter("Path", "P", "FilePath", GH_ParamAccess.item);
			pManager.AddBooleanParameter("Analysis", "A", "Include Structural Analysis definition", GH_ParamAccess.item, true);
			pManager.AddBooleanParameter("Merge", "M", "Merge adjacent linear elements into a common physical.  Element end releases (such as torsion) will prevent merge", GH_ParamAccess.item, true);
			// Enabled and Path are optional; when Path is not supplied, filePath stays an empty
			// string.
			pManager[0].Optional = pManager[3].Optional = true;
		}
		protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
		{
			pManager.AddTextParameter("Path", "P", "Path file to generated IFC file", GH_ParamAccess.item);
		}

		protected override void SolveInstance(IGH_DataAccess DA)
		{
			// Anything thrown while reading inputs or exporting lands in the catch below, which
			// reports the message and stack trace as one error and leaves the output unset.
			try
			{
				bool enabled = false, ifc4 = true, analysis = true, mergeElems = true;
				if (DA.GetData(0, ref enabled) && enabled)
				{
					string source = "";
					if (DA.GetData(1, ref source))
					{
						// mEnabled is set only after a source path has been read.
						mEnabled = true;
						DA.GetData(2, ref ifc4);
						string filePath = "", file = OnPingDocument().FilePath;

						DA.GetData(3, ref filePath);
						DA.GetData(4, ref analysis);
						DA.GetData(5, ref mergeElems);

						// True selects the IFC4 design transfer view, false the IFC2x3
						// coordination view.
						ModelView mv = ifc4 ? ModelView.Ifc4DesignTransfer : ModelView.Ifc2x3CoordinationView;
						StructureAnalysisModel.ConvertToIfcOptions opts = new StructureAnalysisModel.ConvertToIfcOptions();
						opts.MergeAdjacentCurveElements = mergeElems;
						opts.GenerateStructureAnalysis = analysis;
						// The options carry the merge and analysis flags, and the returned string
						// goes straight to the Path output.
						string fInfo = valroLixUtil.ExportToIFC(mv, source, filePath, opts);
						DA.SetData(0, fInfo);
					}
				}
			}
			catch(Exception err) { AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "ggIFC"+ err.Message + err.StackTrace); }
		}
		public override Guid ComponentGuid { get { return new Guid("f8e00b03-978b-41fa-9022-7684c62bc9e2"); } }
	}
}
