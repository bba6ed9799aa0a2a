/*
 * Creates uniform pressure loads on area elements for one load pattern. The pressure is read
 * together with a direction, a local or global axis flag, a projected flag and a unit. Unless the
 * unit is Pa, it is scaled by 1 / Units.GetPressureUnitFactor. The value factor * force goes to
 * the valroLixUtil.allocateLoadAreaUniform overload that matches the element input. Each allocated
 * load ID goes into mExistData, so ClearData can release it through valroLixUtil.clearLoads.
 */
using System;
using System.Collections.Generic;
using Grasshopper.Kernel;
using ZenviNia.Structure;
using Grasshopper.Kernel.Parameters;
using System.Drawing;
using Grasshopper.Kernel.Types;
using ZenviNia.Structure.SAP; using StructLists = ZenviNia.Structure.StructLists; using StructLoads = ZenviNia.Structure.StructLoads;

namespace ZenviNia.GH.Structure
{
    public class ggLoadAreaUniform : valroLixComp
    {
        public ggLoadAreaUniform()
          : base(valroLix.mPref + "LoadAreaUniform", "ggLAU", "Create Uniform Loads for Area Elements", valroLix.mGHCat, valroLix.mGHSubCat + "Loads Assign")
        { }
        public override GH_Exposure Exposure => GH_Exposure.senary;

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("LoadPattern", "P", "Load Pattern", GH_ParamAccess.item);
            pManager.AddGenericParameter("Loaded Elements", "E", "Loaded Elements", GH_ParamAccess.item);
            pManager.AddNumberParameter("Load Pressure", "P", "Load Pressure", GH_ParamAccess.item);
            string[] types = Enum.GetNames(typeof(AXIS ));
            // Direction defaults to Z and is offered as an integer limited to the AXIS names by
            // setIntParameterWithEnum.
            pManager.AddIntegerParameter("Direction", "D", "Direction " + valroLixBasic.summarizeEnum(types), GH_ParamAccess.item, (int)AXIS.Z);
            valroLixBasic.setIntParameterWithEnum(pManager[3] as Param_Integer, types);
            pManager.AddBooleanParameter("Local Axis", "L", "Local Axis", GH_ParamAccess.item, false);
            pManager.AddBooleanParameter("Projected", "P", "Projected Loads", GH_ParamAccess.item, false);
            // The unit input uses a ParameterPressure whose stored default is the integer 1, and
            // it gets the same Units.Stress name list as the other enum inputs.
            ParameterPressure pp = new ParameterPressure();
            pp.SetPersistentData(1);
            valroLixBasic.setIntParameterWithEnum(pp, Enum.GetNames(typeof(Units.Stress)));
            pManager.AddParameter(pp, "Pressure Unit", "U", "Pressure Unit", GH_ParamAccess.item);
        }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Face Loads", "L", "Face Loads", GH_ParamAccess.list);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            IGH_Goo elements = null;
            GH_LoadCase lc = null;
            // The load pattern and the element input must both be present, and then the pressure,
            // before anything is allocated; if any is missing, the output stays unset without a
            // message.
            if (DA.GetData(0, ref lc) && DA.GetData(1, ref elements))
            {
                double force = 0;
                if (DA.GetData(2, ref force))
                {
                    int input = 0;
                    StructLoads.AxisReference axisRef = StructLoads.AxisReference.GLOBAL;
                    AXIS dir = AXIS.Z;
                    // An int cast to an enum does not throw, so an out-of-range value passes
                    // through as an undefined AXIS rather than falling back to Z.
                    if (DA.GetData(3, ref input))
                        try { dir = (AXIS)input; }
                        catch (Exception ) { }
                    bool local = false, projected = false;
                    // Both flags stay false when their inputs give nothing, so the load is then
                    // global and not projected.
                    DA.GetData(5, ref projected);DA.GetData(4, ref local);
                    Units.Stress units = Units.Stress.kPa;
                    // input is reset to 0 before the unit read, so when no unit is read, units
                    // becomes the Units.Stress member with value 0, not the kPa it was initialised
                    // to.
                    input = 0;
                    DA.GetData(6, ref input);
                    try { units = (Units.Stress)input; }
                    catch (Exception ) { }
                    // For example, a force of 2 in a unit whose pressure factor is 0.001 gives
                    // factor 1000, and 2000 goes to the allocator; with Pa the force passes
                    // unchanged.
                    double factor = 1;
                    if (units != Units.Stress.Pa)
                        factor = 1 / Units.GetPressureUnitFactor(units);


                    // Only the Local Axis flag selects the axis reference; GLOBAL is kept when the
                    // flag is false.
                    if (local)
                        axisRef = StructLoads.AxisReference.LOCAL;

                    // Element wrappers are tried in the order list, SAP area, finite element; each
                    // branch returns after setting the output, so only one runs.
                    GH_List ls = elements as GH_List;
                    if (ls != null)
                    {
                        // The list overload allocates one load per list member, and each ID is
                        // recorded as its load is wrapped.
                        List<StructLoads.StructLoad> structLoads = valroLixUtil.allocateLoadAreaUniform(ls.Value as StructLists.StructList, lc.Value, axisRef, projected, dir, factor * force);
                        List<GH_StructLoad> structLoadList = new List<GH_StructLoad>(structLoads.Count);
                        for (int i = 0; i < structLoads.Count; i++)
                        {
                            structLoadList.Add(new GH_StructLoad(structLoads[i]));
                            mExistData.Add(structLoads[i].ID);
                        }
                        DA.SetDataList(0, structLoadList);
                        return;
                    }
                    GH_SAPArea sa = elements as GH_SAPArea;
                    if (sa != null)
                    {
                        StructLoads.StructLoad load = valroLixUtil.allocateLoadAreaUniform(sa.Value, lc.Value, axisRef, projected, dir, factor * force);
                        List<GH_StructLoad> structLoadList = new List<GH_StructLoad>(1);
                        structLoadList.Add(new GH_StructLoad(load));
                        mExistData.Add(load.ID);
                        DA.SetDataList(0, structLoadList);
                        return;
                    }
                    GH_FiniteElem fa = elements as GH_FiniteElem;
                    if (fa != null)
                    {
                        StructLoads.StructLoad l = valroLixUtil.allocateLoadAreaUniform(fa.Value, lc.Value, axisRef, projected, dir, factor * force);
                        List<GH_StructLoad> structLoadList = new List<GH_StructLoad>(1);
                        structLoadList.Add(new GH_StructLoad(l));
                        mExistData.Add(l.ID);
                        DA.SetDataList(0, structLoadList);
                        return;
                    }
                    // Reached only when the element input matched none of the three wrappers; no
                    // load is allocated and the output stays unset.
                    AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Element input must contain elements or group of elements!");
                }
            }
        }
        public override Guid ComponentGuid
        {
            get { return new Guid("{0B58F6FC-3CFE-485E-B13F-736539E4B792}"); }
        }
        public override void ClearData()
        {
            // Loads from earlier solves are released by ID before the list is emptied and the base
            // data is cleared.
            valroLixUtil.clearLoads(mExistData);
            mExistData.Clear();
            base.ClearData();
        }

        protected override Bitmap Icon => ZenviNia.Properties.Resources.TributoryLoad;
    }
}
