/*
 * Builds a cold-formed C profile shape from depth, flange breadth, lip depth, thickness and root
 * radius. The values are scaled from CAD units into a StructCProperties with an empty name. The
 * result is output as a GH_StructProfileShape; because it is made locally rather than allocated
 * through valroLixUtil, nothing is tracked or released.
 */
using System;
using ZenviNia.GGRhino;
using ZenviNia.Structure.Props;
using Grasshopper.Kernel;

namespace ZenviNia.GH.Structure
{
    public class ggGenerateColdFormedC : valroLixCompStructureAttributeFrame, valroLixFirstSolve
    {
        public ggGenerateColdFormedC() : base(valroLix.mPref + "GenerateC", "ggC", "Generates a ColdFormed C Section") { }
        public override GH_Exposure Exposure => GH_Exposure.quarternary;

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddNumberParameter("Depth", "D", "Depth", GH_ParamAccess.item);
            pManager.AddNumberParameter("Breadth", "B", "Flange Breadth", GH_ParamAccess.item);
            pManager.AddNumberParameter("LipDepth", "L", "LipDepth", GH_ParamAccess.item);
            pManager.AddNumberParameter("Thickness", "T", "Thickness", GH_ParamAccess.item);
            pManager.AddNumberParameter("RootRadius", "R", "Root Radius", GH_ParamAccess.item);
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGeometryParameter("C Profile", "C", "Cold Formed C Profile", GH_ParamAccess.item);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            double dD = 0;
            double dB = 0;
            double dL = 0;
            double dT = 0;
            double dR = 0;

            if (DA.GetData(0, ref dD))
            {
                // A non-positive depth ends the solve quietly, with no output and no message.
                if (dD <= 0)
                    return;
                // The read result is unchecked; a missing breadth leaves dB at 0, which the next
                // test rejects.
                DA.GetData(1, ref dB);
                if (dB <= 0)
                    return;

                // Lip depth, thickness and root radius must all be present, but their values are
                // not range-checked.
                if (DA.GetData(2, ref dL) && DA.GetData(3, ref dT) && DA.GetData(4, ref dR))
                {
                    double sc = GGRhino.GGRhino.mScaleFromCAD;
                    // Every dimension gets the same sc factor, so a 100 by 50 section at an sc of
                    // 0.001 becomes 0.1 by 0.05.
                    StructCProperties p = new StructCProperties("", dD * sc, dB * sc, dL * sc, dT * sc, dR * sc);
                    if (p != null)
                        DA.SetData(0, new GH_StructProfileShape(p));
                }
            }
        }
        public override Guid ComponentGuid { get { return new Guid("{1C2FD202-6278-47B7-BA95-B939AA33F646}"); } }
        protected override System.Drawing.Bitmap Icon { get { return Properties.Resources.props; } }
    }
}
