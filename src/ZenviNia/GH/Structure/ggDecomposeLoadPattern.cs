/*
 * Takes a load pattern wrapped as GH_LoadCase and spreads its contents over six outputs: ID, name,
 * its loads wrapped as GH_StructLoad, a keyword list, the load type and the self-weight
 * multiplier. The keyword list is filled by the same getLoads call that returns the loads, so both
 * list outputs come from a single call. Unlike the components that create patterns, this one keeps
 * no ID list and has no ClearData override.
 */
using System;
using System.Collections.Generic;

using Grasshopper.Kernel;
using ZenviNia.Structure.SAP;

namespace ZenviNia.GH.Structure
{
    public class ggDecomposeLoadPattern : valroLixComp
    {
        public ggDecomposeLoadPattern()
          : base(valroLix.mPref + "DecomposeLoadPattern", "ggDecomposeLP", "Decompose a Pattern and retrieve all associated loading", valroLix.mGHCat, valroLix.mGHSubCat + "Loads")
        {
        }
        public override GH_Exposure Exposure => GH_Exposure.secondary;
        
        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Load Pattern", "L", "Load Pattern", GH_ParamAccess.item);

        }

        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddIntegerParameter("ID", "I", "ID", GH_ParamAccess.item);
            pManager.AddTextParameter("Name", "N", "Name", GH_ParamAccess.item);
            pManager.AddGenericParameter("Loads", "C", "Loads associated with the load case", GH_ParamAccess.list);
            pManager.AddTextParameter("Load Keyword", "K", "Keyword associated with load type", GH_ParamAccess.list);
            pManager.AddTextParameter("Type","T","Load Pattern Type", GH_ParamAccess.item);
            pManager.AddNumberParameter("Self Weight Multiplier", "S", "Self Weight Multiplier", GH_ParamAccess.item);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            GH_LoadCase ghlc = null;
            // If no pattern is connected, every output is left empty for this solve.
            if (DA.GetData(0, ref ghlc))
            {
                SAPLoadPattern lc = ghlc.Value;
                DA.SetData(0, lc.ID);
                DA.SetData(1, lc.Name);
                // The empty list is passed to getLoads, and whatever that call puts in it is sent
                // out unchanged as the Load Keyword output.
                List<string> types = new List<string>();
                List<ZenviNia.Structure.StructLoads.StructLoad> loads = lc.getLoads(types);
                // Each load is wrapped so Grasshopper can carry it as generic data; ConvertAll
                // keeps the order of the list that getLoads returned.
                DA.SetDataList(2, loads.ConvertAll(x => new GH_StructLoad(x)));
                DA.SetDataList(3, types);
                DA.SetData(4, lc.mLoadType);
                DA.SetData(5, lc.mSelfWeightMltpr);
            }
        }
        public override Guid ComponentGuid
        {
            get { return new Guid("{0A4D07A7-BB5C-4A9D-B30D-384A7984F31B}"); }
        }
        protected override System.Drawing.Bitmap Icon => Properties.Resources.TributoryLoad;
    }
}
