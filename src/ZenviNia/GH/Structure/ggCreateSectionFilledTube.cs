/*
 * Creates a filled rectangular tube section from wall and fill materials plus depth, optional
 * breadth, flange thickness, optional wall thickness and optional corner radius. Missing optional
 * dimensions take defaults derived from the required ones, and all values are scaled from CAD
 * units. valroLixUtil.allocateFilledTubeSection then builds the property, whose ID is tracked in
 * mExistData for release in ClearData.
 */
using System;
using GH_IO.Serialization;
using Grasshopper.Kernel;
using ZenviNia.Structure;
using Grasshopper.Kernel.Types;
using ZenviNia.Structure.Props;
using ZenviNia.GGRhino;
using ZenviNia.Structure.SAP;

namespace ZenviNia.GH.Structure
{
    public class ggCreateSectionFilledTube : valroLixCompStructureAttributes
    {
        public ggCreateSectionFilledTube() : base(valroLix.mPref + "CreateFramePropFilledTube", "ggFPFT", "Create Frame Element Filled Tube Section Property") { }
        public override GH_Exposure Exposure => GH_Exposure.primary;
        public override void ClearData()
        {
            // Every tracked section is released before the list and the base data are cleared.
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
            pManager.AddNumberParameter("Depth", "D", "Depth", GH_ParamAccess.item);
            pManager.AddNumberParameter("Breadth", "B", "Breadth", GH_ParamAccess.item);
            pManager.AddNumberParameter("Flange", "T", "Flange wall thickness", GH_ParamAccess.item);
            pManager.AddNumberParameter("Wall", "W", "Wall thickness", GH_ParamAccess.item);
            pManager.AddNumberParameter("Radius", "R", "Corner Radius", GH_ParamAccess.item);
            pManager.AddGenericParameter("Frame Prop Params", "P", "Frame Section Property Parameters", GH_ParamAccess.item);
            // Breadth, wall thickness, radius and parameters are optional; depth and flange
            // thickness are not.
            pManager[4].Optional = pManager[6].Optional = pManager[7].Optional = pManager[8].Optional = true;
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Property", "P", "Frame Element Non-Prismatic Section Property", GH_ParamAccess.item);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            string sXName = "";
            if (DA.GetData(0, ref sXName))
            {
                GH_StructPropSecParams ghParams = new GH_StructPropSecParams(new StructPropSec.Parameters());
                DA.GetData(8, ref ghParams);
                GH_StructMaterial ghM = null;
                GH_StructMaterial ghF = null;
                // Both the wall and fill materials are required before any dimension is read.
                if (DA.GetData(1, ref ghM) && DA.GetData(2, ref ghF))
                {
                    // Here b holds the flange thickness read from input 5, not the breadth, which
                    // goes into db.
                    double b = 0, d = 0;
                    double sc = GGRhino.GGRhino.mScaleFromCAD;
                    if (DA.GetData(3, ref d) && DA.GetData(5, ref b))
                    {
                        // Breadth defaults to depth, giving a square tube, and wall thickness
                        // defaults to the flange thickness; radius defaults to zero. For a depth
                        // of 200 and a flange of 10 with nothing else, the call receives 200, 200,
                        // 10, 10 and 0, each times sc.
                        double db = d;
                        DA.GetData(4, ref db);
                        double tw = b;
                        double r = 0;
                        DA.GetData(6, ref tw);
                        DA.GetData(7, ref r);

                        // The allocator receives depth, breadth, flange thickness, wall thickness
                        // and then radius, in that order.
                        StructPropSec oProp = valroLixUtil.allocateFilledTubeSection(sXName, d * sc, db * sc, b * sc, tw * sc, r * sc, ghM.Value, ghF.Value, ghParams.Value);
                        // With a null result, nothing is output or tracked.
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
            get { return new Guid("09a5891e-4518-4bf3-9c2c-e990c39add90"); }
        }
        protected override System.Drawing.Bitmap Icon
        {
            get { return ZenviNia.Properties.Resources.props; }
        }
    }
}
