/*
 * Creates a hollow rectangular tube frame section from one material, a depth, an optional breadth,
 * a flange thickness, an optional wall thickness and an optional corner radius. Optional
 * dimensions default from the required ones, and every dimension is scaled from CAD units. The
 * property returned by valroLixUtil.allocateTubeSection is tracked by ID in mExistData until
 * ClearData releases it.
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
    public class ggCreateSectionTube : valroLixCompStructureAttributes
    {
        public ggCreateSectionTube() : base(valroLix.mPref + "CreateFramePropTube", "ggFPT", "Create Frame Element Tube Section Property") { }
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
            pManager.AddNumberParameter("Depth", "D", "Depth", GH_ParamAccess.item);
            pManager.AddNumberParameter("Breadth", "B", "Breadth", GH_ParamAccess.item);
            pManager.AddNumberParameter("Flange", "T", "Flange wall thickness", GH_ParamAccess.item);
            pManager.AddNumberParameter("Wall", "W", "Wall thickness", GH_ParamAccess.item);
            pManager.AddNumberParameter("Radius", "R", "Corner Radius", GH_ParamAccess.item);
            pManager.AddGenericParameter("Frame Prop Params", "P", "Frame Section Property Parameters", GH_ParamAccess.item);
            // Breadth, wall, radius and parameters are optional; name, material, depth and flange
            // thickness must be supplied.
            pManager[3].Optional = pManager[5].Optional = pManager[6].Optional = pManager[7].Optional = true;
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Property", "P", "Frame Element Non-Prismatic Section Property", GH_ParamAccess.item);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            string name = "";
            if (DA.GetData(0, ref name))
            {
                GH_StructPropSecParams ghParams = new GH_StructPropSecParams(new StructPropSec.Parameters());
                // The default parameters object stays in place when input 7 is empty.
                DA.GetData(7, ref ghParams);

                GH_StructMaterial ghMat = null;
                if (DA.GetData(1, ref ghMat) )
                {
                    // Here b carries the flange thickness from input 4, while the breadth lands in
                    // db.
                    double b = 0, d = 0;
                    double sc = GGRhino.GGRhino.mScaleFromCAD;
                    if (DA.GetData(2, ref d) && DA.GetData(4, ref b))
                    {
                        // Breadth defaults to depth, wall thickness defaults to the flange
                        // thickness, and radius defaults to zero. A depth of 150 and a flange of 8
                        // alone yield a 150 by 150 tube with 8-thick walls and zero radius, before
                        // scaling by sc.
                        double db = d;
                        DA.GetData(3, ref db);
                        double tw = b;
                        double r = 0;
                        DA.GetData(5, ref tw);
                        DA.GetData(6, ref r);

                        StructPropSec oProp = valroLixUtil.allocateTubeSection(name, d * sc, db * sc, b * sc, tw * sc, r * sc, ghMat.Value, ghParams.Value);
                        // A null result produces no output and nothing to release.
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
            get { return new Guid("223e0260-b42d-43d2-9cf0-9e1592358cea"); }
        }
        protected override System.Drawing.Bitmap Icon
        {
            get { return ZenviNia.Properties.Resources.props; }
        }
    }
}
