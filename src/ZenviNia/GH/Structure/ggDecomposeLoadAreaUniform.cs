/*
 * Splits an existing uniform area load back into its load pattern, loaded area, pressure,
 * direction, axis reference and projected flag. Input 0 must hold a SAPLoadAreaUniform. The
 * pressure is read through load.getLoad with a factor taken from the requested output unit. A load
 * of any other type gives an error instead of outputs.
 */
using System;
using System.Collections.Generic;
using Grasshopper.Kernel;
using ZenviNia.Structure;
using ZenviNia.Structure.SAP;
using Grasshopper.Kernel.Parameters;
using System.Drawing;

namespace ZenviNia.GH.Structure
{
    public class ggDecomposeLoadAreaUniform : valroLixComp
    {
        public ggDecomposeLoadAreaUniform()
          : base(valroLix.mPref + "DecomposeUniformAreaLoad", "ggDecomposeUAL", "Decompose Uniform Area Load", valroLix.mGHCat, valroLix.mGHSubCat + "Loads Assign") { }
        public override GH_Exposure Exposure => GH_Exposure.quinary;
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Load", "L", "Uniform Area Load", GH_ParamAccess.item);
            // The default output unit follows the active Rhino document: PSI when it is imperial,
            // kPa otherwise.
            Units.Stress defUnits = isActiveRhinoImperial() ? Units.Stress.PSI : Units.Stress.kPa;
            string[] types = Enum.GetNames(typeof(Units.Stress));
            pManager.AddIntegerParameter("Output Units", "U", "Units" + valroLixBasic.summarizeEnum(types), GH_ParamAccess.item, (int)defUnits);
            valroLixBasic.setIntParameterWithEnum(pManager[1] as Param_Integer, types);
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Load Pattern", "C", "Load Pattern", GH_ParamAccess.item);
            pManager.AddGenericParameter("Loaded Elements", "A", "SAP Area where load is applied", GH_ParamAccess.list);
            pManager.AddNumberParameter("Load Pressure", "P", "Load Pressure", GH_ParamAccess.item);
            pManager.AddGenericParameter("Direction", "D", "Direction AXIS", GH_ParamAccess.item);
            pManager.AddGenericParameter("Local Axis", "A", "Axis", GH_ParamAccess.item);
            pManager.AddBooleanParameter("Projected", "P", "Projected Loads", GH_ParamAccess.item);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            GH_StructLoad loadGH = null;
            if (DA.GetData(0, ref loadGH))
            {
                // factor stays 1 when no unit is read or when Pa is chosen; every other unit uses
                // Units.GetPressureUnitFactor directly, not its reciprocal as the creating
                // components in this folder do.
                double factor = 1;
                int input = 0;
                if (DA.GetData(1, ref input))
                {
                    try
                    {
                        Units.Stress units = (Units.Stress)input;
                        if (units != Units.Stress.Pa)
                            factor = Units.GetPressureUnitFactor(units);
                        
                    }
                    catch (Exception ) { }
                }
                // Only SAPLoadAreaUniform is accepted; any other load carried by a GH_StructLoad
                // goes to the error branch.
                SAPLoadAreaUniform load = loadGH.Value as SAPLoadAreaUniform;
                List<SAPArea> areas = new List<SAPArea>();
                if (load != null)
                {
                    // The list holds only this one area, resolved from the load's mAppliedTo
                    // reference through valroLixUtil.FE.
                    areas.Add(valroLixUtil.FE(load.mAppliedTo) as SAPArea);
                    DA.SetData(0, new GH_LoadCase(load.getLoadCase() as SAPLoadPattern));
                    DA.SetDataList(1, new List<GH_SAPArea>(areas.ConvertAll(x => new GH_SAPArea(x))));
                    // The factor is handed to getLoad rather than applied here, so the unit
                    // conversion of the reported pressure happens inside the load object.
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
            get { return new Guid("{D96C3377-BDEA-4188-A142-5E670E704A95}"); }
        }

        protected override Bitmap Icon => ZenviNia.Properties.Resources.TributoryLoad;
    }
}
