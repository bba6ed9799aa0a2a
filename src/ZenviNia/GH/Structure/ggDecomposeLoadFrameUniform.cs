/*
 * Splits an existing frame uniform distributed load into its load pattern, loaded beam, load
 * value, direction, axis reference and projected flag. Input 0 must hold a StructLoadBeamUDL. The
 * load value is read through load.getLoad with a factor derived from the requested
 * force-per-length unit.
 */
using System;
using Grasshopper.Kernel;
using ZenviNia.Structure;
using ZenviNia.Structure.Elements;
using ZenviNia.Structure.SAP; using StructLoads = ZenviNia.Structure.StructLoads;
using Grasshopper.Kernel.Parameters;
using System.Drawing;

namespace ZenviNia.GH.Structure
{
    public class ggDecomposeLoadFrameUniform : valroLixComp
    {
        public ggDecomposeLoadFrameUniform()
          : base(valroLix.mPref + "DecomposeFrameUniformLoad", "ggDecomposeFUL", "Decompose Frame Uniform Load", valroLix.mGHCat, valroLix.mGHSubCat + "Loads Assign") { }
        public override GH_Exposure Exposure => GH_Exposure.quinary;
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Load", "L", "Frame Uniform Load", GH_ParamAccess.item);
            // The default output unit is kip per foot for an imperial Rhino document and
            // kilonewton per metre otherwise.
            Units.ForcePerLength defUnits = isActiveRhinoImperial() ? Units.ForcePerLength.KipPerFoot : Units.ForcePerLength.KiloNewtonPerMetre;
            string[] types = Enum.GetNames(typeof(Units.ForcePerLength));
            pManager.AddIntegerParameter("Output Units", "U", "Units" + valroLixBasic.summarizeEnum(types), GH_ParamAccess.item, (int)defUnits);
            valroLixBasic.setIntParameterWithEnum(pManager[1] as Param_Integer, types);
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Load Pattern", "C", "Load Pattern", GH_ParamAccess.item);
            pManager.AddGenericParameter("Loaded Frame", "F", "SAP Frame where load is applied", GH_ParamAccess.item);
            pManager.AddNumberParameter("Load", "L", "Load", GH_ParamAccess.item);
            pManager.AddGenericParameter("Direction", "D", "Direction AXIS", GH_ParamAccess.item);
            pManager.AddGenericParameter("Local Axis", "A", "Axis", GH_ParamAccess.item);
            pManager.AddBooleanParameter("Projected", "P", "Projected Loads", GH_ParamAccess.item);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            GH_StructLoad loadGH = null;
            if (DA.GetData(0, ref loadGH))
            {
                // factor stays 1 with no unit input or with NewtonPerMetre. Other units use the
                // reciprocal of getForcePerLengthUnitFactor, whereas the area-load decomposer uses
                // its pressure factor directly.
                double factor = 1;
                int input = 0;
                if (DA.GetData(1, ref input))
                {
                    try
                    {
                        Units.ForcePerLength units = (Units.ForcePerLength)input;
                        if (units != Units.ForcePerLength.NewtonPerMetre)
                            factor = 1 / Units.getForcePerLengthUnitFactor(units);
                        
                    }
                    catch (Exception ) { }
                }
                // Only StructLoadBeamUDL is accepted; any other load carried by a GH_StructLoad
                // goes to the error branch.
                StructLoads.StructLoadBeamUDL load = loadGH.Value as StructLoads.StructLoadBeamUDL;
                if (load != null)
                {
                    DA.SetData(0, new GH_LoadCase(load.getLoadCase() as SAPLoadPattern));
                    // The element is cast directly to IStructBeam, so a non-null element that does
                    // not implement it throws InvalidCastException instead of giving an output.
                    DA.SetData(1,new GH_Beam((IStructBeam)load.Element()));
                    DA.SetData(2, load.getLoad(factor));
                    DA.SetData(3, new GH_Direction(load.mDirection));
                    DA.SetData(4, new GH_AxisReference(load.mAxisRef));
                    DA.SetData(5, load.mProjected);
                }
                else
                    AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Load type must be a Grid Area Load");
            }
        }

        public override Guid ComponentGuid
        {
            get { return new Guid("bff307a7-737c-4ecc-bef3-62cf2e058014"); }
        }

        protected override Bitmap Icon => ZenviNia.Properties.Resources.TributoryLoad;
    }
}
