/*
 * Creates a named shell uniform load set that holds one pressure for one load pattern, for
 * ggAssignShellUniformLoadSet to apply to areas. Unless the unit is Pa, the pressure is multiplied
 * by 1 / Units.GetPressureUnitFactor. The result goes with the pattern ID to
 * valroLixUtil.allocateShellUniformLoadSet. The set's ID goes into mExistData, and ClearData
 * releases each one with releaseShellUniformLoadSet.
 */
using System;
using Grasshopper.Kernel;
using ZenviNia.Structure;
using ZenviNia.Structure.SAP;
using Grasshopper.Kernel.Parameters;
using System.Drawing;

namespace ZenviNia.GH.Structure
{
    public class ggShellUniformLoadSet : valroLixComp
    {
        public ggShellUniformLoadSet()
          : base(valroLix.mPref + "ShellUniformLoadSet", "ggLP", "Create Shell Uniform Load Set to Apply to Area Object", valroLix.mGHCat, valroLix.mGHSubCat + "Loads Assign") { }
        public override GH_Exposure Exposure => GH_Exposure.senary;

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddTextParameter("Name", "N", "Name", GH_ParamAccess.item);
            pManager.AddGenericParameter("Load Pattern", "P", "Load Pattern", GH_ParamAccess.item);
            pManager.AddNumberParameter("Load", "L", "Pressure", GH_ParamAccess.item);
            string[] types = Enum.GetNames(typeof(Units.Stress));
            pManager.AddIntegerParameter("Units", "U", "Units " + valroLixBasic.summarizeEnum(types), GH_ParamAccess.item, (int)Units.Stress.kPa);
            valroLixBasic.setIntParameterWithEnum(pManager[3] as Param_Integer, types);
        }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("LoadSet", "L", "Structural Uniform LoadSet", GH_ParamAccess.item);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            string name = "";
            double force = 0;
            // Only the name is required; the pattern, pressure and unit reads keep their initial
            // values when they read nothing.
            if (DA.GetData(0, ref name) )
            {
                // lc starts as a new GH_LoadCase rather than null, so an unread pattern input
                // still leaves an object to take the ID from.
                GH_LoadCase lc = new GH_LoadCase();
                DA.GetData(1, ref lc);
                DA.GetData(2, ref force);
                Units.Stress units = Units.Stress.kPa;
                int input = 0;
                // When no unit is read, input stays 0 and units becomes the Units.Stress member
                // with value 0.
                DA.GetData(3, ref input);
                try { units = (Units.Stress)input; }
                catch (Exception ) { }
                double factor = 1;
                if (units != Units.Stress.Pa)
                    factor = 1 / Units.GetPressureUnitFactor(units);
                // When no load value is read, force stays 0 and the set is created with zero
                // pressure.
                SAPUniformLoadSet load = valroLixUtil.allocateShellUniformLoadSet(name, lc.ID, force * factor);
                mExistData.Add(load.ID);
                DA.SetData(0, new GH_UniformLoadset(load));
            }
        }

        public override Guid ComponentGuid
        {
            get { return new Guid("e8d9d554-121d-4123-919b-c530b2285748"); }
        }

        protected override Bitmap Icon => ZenviNia.Properties.Resources.TributoryLoad;
        public override void ClearData()
        {
            foreach (int id in mExistData)
                valroLixUtil.releaseShellUniformLoadSet(id);
            mExistData.Clear();
            base.ClearData();
        }
    }
}
