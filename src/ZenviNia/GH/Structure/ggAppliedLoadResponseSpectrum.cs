/*
 * Builds a response spectrum applied load from a spectrum function, a direction index, a scale
 * factor and an angle, and outputs it as a GH_ResponseSpectraAppliedLoad. The factor is rescaled
 * by GGRhino's document scale for the first three directions only. Only the function's Name is
 * carried into the load. Nothing is recorded in mExistData, so clearing the component leaves
 * nothing to release.
 */
using System;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Parameters;
using ZenviNia.Structure;
using ZenviNia.Structure.SAP;
using ZenviNia.GGRhino;

namespace ZenviNia.GH.Structure
{
    public class ggAppliedLoadResponseSpectrum : valroLixComp
    {
        public ggAppliedLoadResponseSpectrum() : base(valroLix.mPref + "AppliedLoadResponseSpectrum", "ggSPL", "Create a Load Applied for a Response Spectrum Load Case Direction", valroLix.mGHCat, valroLix.mGHSubCat + "Loads Assign") { }
        public override GH_Exposure Exposure { get { return GH_Exposure.septenary; } }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Function", "F", "The response spectrum function in-which the load should be applied", GH_ParamAccess.item);
            string[] en = Enum.GetNames(typeof(SAPResponseAnalysisAppliedLoad.DIRECTION));
            pManager.AddIntegerParameter("Load Name Dir", "L", "Load Direction:" + valroLixBasic.summarizeEnum(en), GH_ParamAccess.item,0);
            // Param(1) is the direction integer just added, so the DIRECTION names become its
            // selectable values.
            valroLixBasic.setIntParameterWithEnum(pManager.Param(1) as Param_Integer, en);
            pManager.AddNumberParameter("Scale Factor", "F", "Scale Factor to be applied. The scale factor of each load assigned to the load case. [L/s2] for U1 U2 and U3; otherwise unitless", GH_ParamAccess.item, 1.0);
            pManager.AddGenericParameter("Coord System", "C", "Coord System to apply the loading too. XXX ONLY GLOBAL CO_ORDINATE SYSTEM CURRENT Available", GH_ParamAccess.item);
            pManager.AddNumberParameter("Angle", "A", "This is an array that includes the angle between the acceleration local 1 axis and the +X-axis of the coordinate system specified by the CSys item. The rotation is about the Z-axis of the ", GH_ParamAccess.item, 0);
            // Only inputs 2 to 4 are marked optional; the function and the direction are not.
            pManager[2].Optional = pManager[3].Optional = pManager[4].Optional = true;
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager) { pManager.AddGenericParameter("Spectrum Applied Load", "L", "A Spectural Load item which can be to be applied to a Reponse Spectrum Load Direction", GH_ParamAccess.item); }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            GH_ResponseSpectra lc = new GH_ResponseSpectra();
            double factor = 1, angle = 0;
            int dir = 0;
            // Without a function nothing else is read and nothing is output; otherwise factor and
            // angle keep 1 and 0 when their inputs give nothing.
            if (DA.GetData(0, ref lc))
            {
                DA.GetData(1, ref dir);
                DA.GetData(2, ref factor);
                DA.GetData(4, ref angle);
                double documentScaleUnit = GGRhino.GGRhino.mScaleFromCAD;
                // Indices 0, 1 and 2 are the first three DIRECTION names, whose factor the input
                // describes in length per second squared, so only they take the document scale. A
                // factor of 9.81 with a scale of 0.001 becomes 0.00981, while any other direction
                // passes its factor unchanged.
                if (dir == 0 || dir == 1 || dir == 2)
                    factor = factor * documentScaleUnit;
                GH_ResponseSpectraAppliedLoad ra 
                    = new GH_ResponseSpectraAppliedLoad(new SAPResponseSpectrumAppliedLoad(lc.Value.Name, factor, angle, 
                    (SAPResponseAnalysisAppliedLoad.DIRECTION)dir));
                DA.SetData(0, ra);
            }
        }
        public override Guid ComponentGuid { get { return new Guid("{9F984803-20BF-46CF-A850-CF5408042A69}"); } }
        protected override System.Drawing.Bitmap Icon { get { return Properties.Resources.TributoryLoad; } }
    }
}
