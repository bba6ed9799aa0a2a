/*
 * Assigns an existing shell uniform load set to one area element or to a list of them, and
 * produces one structural load for each target. The solve takes the load set from input 0 and
 * checks the wrapper type of input 1. It passes the element to the matching
 * valroLixUtil.allocateLoadUniformSetAssign overload and wraps each returned load for output.
 * Every new load ID is added to mExistData. ClearData hands that list to valroLixUtil.clearLoads,
 * so loads from an earlier solve are released before the list is emptied.
 */
using System;
using System.Collections.Generic;
using Grasshopper.Kernel;
using ZenviNia.Structure;
using ZenviNia.Structure.SAP; using StructLists = ZenviNia.Structure.StructLists; using StructLoads = ZenviNia.Structure.StructLoads;
using Grasshopper.Kernel.Types;
using Grasshopper.Kernel.Parameters;
using System.Drawing;

namespace ZenviNia.GH.Structure
{
    public class ggAssignShellUniformLoadSet : valroLixComp
    {
        public ggAssignShellUniformLoadSet()
          : base(valroLix.mPref + "Assign ShellUniformLoadSet", "ggLP", "Create Shell Uniform Load Set to Apply to Area Object", valroLix.mGHCat, valroLix.mGHSubCat + "Loads Assign") { }
        public override GH_Exposure Exposure => GH_Exposure.senary;
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Load", "L", "Uniform load set", GH_ParamAccess.item);
            pManager.AddGenericParameter("Area Element", "A", "Area Element or List to Apply Uniform Load Set", GH_ParamAccess.item);
        }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("LoadSet Assign", "L", "Structural Uniform LoadSet Assign", GH_ParamAccess.item);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            GH_UniformLoadset load = null;
            // Nothing is produced unless both the load set and the element input are read; if
            // either is missing, the output stays unset and no message is raised.
            if (DA.GetData(0, ref load) )
            {
                SAPUniformLoadSet ld = load.Value;
                IGH_Goo elements = null;
                if (DA.GetData(1, ref elements))
                {
                    List<GH_StructLoad> structLoadList = new List<GH_StructLoad>();
                    // The list wrapper is tested first; a single element is then tried as a finite
                    // element and then as a SAP area, in that order.
                    GH_List ls = elements as GH_List;
                    if (ls != null)
                    {
                        // The list overload returns one load per list member, and all their IDs
                        // are recorded together so ClearData can release every one of them.
                        List < StructLoads.StructLoad > structLoads = valroLixUtil.allocateLoadUniformSetAssign(ls.Value as StructLists.StructList, ld);
                        structLoadList.AddRange(structLoads.ConvertAll(x => new GH_StructLoad(x)));
                        mExistData.AddRange(structLoads.ConvertAll(x => x.ID));
                    }
                    else
                    {
                        GH_FiniteElem fele = elements as GH_FiniteElem;
                        if (fele != null)
                        {
                            StructLoads.StructLoad sl = valroLixUtil.allocateLoadUniformSetAssign(fele.Value, ld);
                            structLoadList.Add(new GH_StructLoad(sl));
                            mExistData.Add(sl.ID);
                        }
                        else
                        {
                            GH_SAPArea sa = elements as GH_SAPArea;
                            if (sa != null)
                            {
                                StructLoads.StructLoad sl = valroLixUtil.allocateLoadUniformSetAssign(sa.Value, ld);
                                structLoadList.Add(new GH_StructLoad(sl));
                                mExistData.Add(sl.ID);
                            }
                            else
                            {
                                // An unsupported element type returns before SetDataList, so no
                                // load is allocated and the output stays empty for this solve.
                                AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Element input must contain elements or group of elements!");
                                return;
                            }
                        }
                    }
                    // The output is set as a list even when a single element produced only one
                    // load.
                    DA.SetDataList(0, structLoadList);
                }
            }
        }

        public override Guid ComponentGuid
        {
            get { return new Guid("ecb76bb5-b83f-4391-8567-74f9f23a35d6"); }
        }

        protected override Bitmap Icon => ZenviNia.Properties.Resources.TributoryLoad;
        public override void ClearData()
        {
            // Loads are released through clearLoads before their IDs are forgotten; reversing
            // these two steps would leave the loads allocated with no record of them.
            valroLixUtil.clearLoads(mExistData);
            mExistData.Clear();
            base.ClearData();
        }
    }
}
