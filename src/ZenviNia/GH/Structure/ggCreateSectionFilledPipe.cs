/*
 * Creates a filled pipe frame section from a name, a wall material, a fill material, a diameter
 * and a wall thickness, plus optional section parameters. Both dimensions are scaled from CAD
 * units before valroLixUtil.allocateFilledPipeSection is called. The returned property's ID is
 * kept in mExistData so ClearData can release it.
 */
using System;
using GH_IO.Serialization;
using Grasshopper.Kernel;
using ZenviNia.Structure;
using ZenviNia.Structure.Props;
using ZenviNia.GGRhino;
using ZenviNia.Structure.SAP;

namespace ZenviNia.GH.Structure
{
    public class ggCreateSectionFilledPipe : valroLixCompStructureAttributes, valroLixFirstSolve
    {
        public ggCreateSectionFilledPipe()
          : base(valroLix.mPref + "CreateFramePropFilledPipe", "ggFPFP", "Create Frame Element Filled Pipe Section Property") { }
        public override GH_Exposure Exposure => GH_Exposure.primary;

        public override void ClearData()
        {
            // Each tracked section is released before the list is emptied and the base clears its
            // own data.
            foreach (int i in mExistData)
                valroLixUtil.releaseSectionProperty(i);
            mExistData.Clear();
            base.ClearData();
        }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddTextParameter("Name", "N", "Name for Property", GH_ParamAccess.item);
            pManager.AddGenericParameter("Material", "M", "Wall Material", GH_ParamAccess.item);
            pManager.AddGenericParameter("Fill", "F", "Fill Material", GH_ParamAccess.item);
            pManager.AddNumberParameter("Diameter", "D", "Diameter", GH_ParamAccess.item);
            pManager.AddNumberParameter("Thickness", "T", "Pipe wall thickness", GH_ParamAccess.item);
            pManager.AddGenericParameter("Frame Prop Params", "P", "Frame Section Property Parameters", GH_ParamAccess.item);
            // Only the parameters input is optional; a missing name, material or dimension ends
            // the solve with no output.
            pManager[5].Optional = true;
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Frame Property", "P", "Frame Element Non-Prismatic Section Property", GH_ParamAccess.item);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            string sXName = "";
            if (DA.GetData(0, ref sXName))
            {
                GH_StructPropSecParams ghParams = new GH_StructPropSecParams(new StructPropSec.Parameters());
                DA.GetData(5, ref ghParams);
                GH_StructMaterial ghM = null;
                GH_StructMaterial ghF = null;
                // Both materials must be read before any dimension is, and their Value objects are
                // passed on as read.
                if (DA.GetData(1, ref ghM) && DA.GetData(2, ref ghF))
                {
                    double d = 0, t = 0;
                    // Both dimensions are multiplied by this factor. If it were 0.001, a diameter
                    // of 300 would reach the allocator as 0.3 and a thickness of 10 as 0.01.
                    double sc = GGRhino.GGRhino.mScaleFromCAD;
                    if (DA.GetData(3, ref d) && DA.GetData(4, ref t))
                    {
                        StructPropSec oProp = valroLixUtil.allocateFilledPipeSection(sXName, d * sc, t * sc, ghM.Value, ghF.Value, ghParams.Value);
                        // A null result leaves the output empty and records nothing to release.
                        if (oProp != null)
                        {
                            mExistData.Add(oProp.ID);
                            DA.SetData(0, new GH_StructPropSec(oProp));
                        }
                    }
                }
            }
        }

        public override Guid ComponentGuid
        {
            // This GUID identifies the component in saved definitions and must not change.
            get { return new Guid("d04f1feb-f728-45f3-a582-d81875cc018b"); }
        }
        protected override System.Drawing.Bitmap Icon
        {
            get { return ZenviNia.Properties.Resources.props; }
        }
    }
}
