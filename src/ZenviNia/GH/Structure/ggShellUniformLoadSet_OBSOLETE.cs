/*
 * Creates a named shell uniform load set from a load pattern and a pressure converted by the
 * chosen stress unit. That set is then assigned to each given area element, element list or finite
 * element, and the assignments are output. The set's ID goes into mExistDataLoadSets and each
 * assignment's ID goes into mExistData. ClearData clears the assignments with
 * valroLixUtil.clearLoads and then releases the sets, so each solve starts with none left from the
 * previous one.
 */
using System;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Parameters;
using Grasshopper.Kernel.Types;
using System.Collections.Generic;
using ZenviNia.Structure;
using ZenviNia.Structure.SAP;

namespace ZenviNia.GH.Structure
{
    public class ggShellUniformLoadSet_OBSOLETE : valroLixComp
    {
        public ggShellUniformLoadSet_OBSOLETE() : base(valroLix.mPref + "ShellUniformLoadSet", "ggLP", "Create Shell Uniform Load Set to Apply to Area Object", valroLix.mGHCat, valroLix.mGHSubCat + "Loads Assign") { }
        public override GH_Exposure Exposure { get { return GH_Exposure.hidden; } }
        /// <summary>
        /// IDs of load sets made by this component, kept apart from the assignment IDs in
        /// mExistData because they are released with a different call.
        /// </summary>
        List<int> mExistDataLoadSets = new List<int>();

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddTextParameter("Name", "N", "Name. **Cannot Have Two Uniform Load Sets with the Same Name", GH_ParamAccess.item);
            pManager.AddGenericParameter("Load Pattern", "P", "Load Pattern", GH_ParamAccess.item);
            pManager.AddGenericParameter("Area Elements", "A", "Area Element or List to Apply Uniform Load Set", GH_ParamAccess.list);
            pManager.AddNumberParameter("Load", "L", "Pressure", GH_ParamAccess.item);
            string[] en = Enum.GetNames(typeof(Units.Stress));
            pManager.AddIntegerParameter("Units", "U", "Units " + valroLixBasic.summarizeEnum(en), GH_ParamAccess.item, (int)Units.Stress.kPa);
            valroLixBasic.setIntParameterWithEnum(pManager.Param(4) as Param_Integer, en);
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager) { pManager.AddGenericParameter("LoadSet Assign", "L", "Structural Uniform LoadSet Assign", GH_ParamAccess.item); }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            string sSet = "";
            double load = 0;
            if (DA.GetData(0, ref sSet))
            {
                // If no pattern is connected, the ID of this freshly made GH_LoadCase is what the
                // load set receives.
                GH_LoadCase lcTemp = new GH_LoadCase();
                DA.GetData(1, ref lcTemp);
                DA.GetData(3, ref load);
                Units.Stress units = Units.Stress.kPa;
                int itemp = 0;
                DA.GetData(4, ref itemp);
                try
                {
                    units = (Units.Stress)itemp;
                }
                catch (Exception) { }
                double factor = 1;
                // Pa leaves the pressure unchanged; any other unit divides it by
                // Units.GetPressureUnitFactor for that unit.
                if (units != Units.Stress.Pa)
                    factor = 1.0 / Units.GetPressureUnitFactor(units);
                // The set is made and its ID is recorded before any element is read, so it exists
                // even when the element input is empty or rejected.
                SAPUniformLoadSet ls = valroLixUtil.allocateShellUniformLoadSet(sSet, lcTemp.ID, load * factor);
                mExistDataLoadSets.Add(ls.ID);
                List<IGH_Goo> elems = new List<IGH_Goo>();
                if (DA.GetDataList(2, elems))
                {
                    List<GH_StructLoad> ldassigns = new List<GH_StructLoad>();
                    // Lists go through the list overload; any other item is tried as a
                    // GH_FiniteElem first, then as a GH_SAPArea.
                    foreach (IGH_Goo goo in elems)
                    {
                        GH_List gel = goo as GH_List;
                        if (gel != null)
                        {
                            List<ZenviNia.Structure.StructLoads.StructLoad> ldl = valroLixUtil.allocateLoadUniformSetAssign(gel.Value as ZenviNia.Structure.StructLists.StructList, ls);
                            ldassigns.AddRange(ldl.ConvertAll<GH_StructLoad>(x => new GH_StructLoad(x)));
                            mExistData.AddRange(ldl.ConvertAll<int>(x => x.ID));
                        }
                        else
                        {
                            GH_FiniteElem fe = goo as GH_FiniteElem;
                            if (fe == null)
                            {
                                GH_SAPArea area = goo as GH_SAPArea;
                                if (area == null)
                                {
                                    // An item of any other type stops the solve with no output.
                                    // Assignments already made for earlier items stay in
                                    // mExistData and are cleared by ClearData.
                                    AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Element input must contain elements or group of elements!");
                                    return;
                                }
                                var ld = valroLixUtil.allocateLoadUniformSetAssign(area.Value, ls);
                                ldassigns.Add(new GH_StructLoad(ld));
                                mExistData.Add(ld.ID);
                            }
                            else
                            {
                                var ld = valroLixUtil.allocateLoadUniformSetAssign(fe.Value, ls);
                                ldassigns.Add(new GH_StructLoad(ld));
                                mExistData.Add(ld.ID);
                            }
                        }
                    }
                    DA.SetDataList(0, ldassigns);
                }
            }
        }
        public override Guid ComponentGuid { get { return new Guid("{2C8F8C62-295C-4769-AA1A-D6CCE7375FE8}"); } }
        protected override System.Drawing.Bitmap Icon { get { return Properties.Resources.TributoryLoad; } }
        public override void ClearData()
        {
            // Assignments are cleared before the load sets they were made from are released.
            valroLixUtil.clearLoads(mExistData);
            mExistData.Clear();
            foreach (var i in mExistDataLoadSets)
                valroLixUtil.releaseShellUniformLoadSet(i);
            mExistDataLoadSets.Clear();
            base.ClearData();
        }
    }
}
