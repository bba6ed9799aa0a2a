/*
 * Grasshopper component that turns a list of storeys and a list of load cases or combinations into
 * storey moment result queries, one query per case. The storey IDs are collected once, and the
 * same list object is passed to each valroLixUtil.createResultStoreyMoments call. Each call also
 * gets the case ID and a flag that marks combinations. Nothing is evaluated here; the queries are
 * only handed downstream.
 */
using Grasshopper.Kernel;
using ZenviNia.Structure;
using ZenviNia.Structure.Results;
using System;
using System.Collections.Generic;
using GH_IO.Serialization;

namespace ZenviNia.GH.Structure
{
	public class fensaNoQueryStoreyMoments : GH_Component
    {
        public fensaNoQueryStoreyMoments() : base(valroLix.mPref + "QueryStoreyMoments", "ggQStoreyM", "Query Etabs storey moments from load cases and combinations", valroLix.mGHCat, valroLix.mGHSubCat + "Solver")
        {
        }
        public override GH_Exposure Exposure { get { return GH_Exposure.quinary; } }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Storey", "S", "Stories to retrieve results for", GH_ParamAccess.list);
            // Flattening merges storeys from all input branches into one list, so that each query
            // gets every storey.
            pManager[0].DataMapping = GH_DataMapping.Flatten;
            pManager.AddGenericParameter("Case", "C", "Analysis Case or Combination", GH_ParamAccess.list);
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Result Query", "Q", "Result Query", GH_ParamAccess.list);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            List<GH_Storey> gramids = [];
            if (DA.GetDataList(0, gramids))
            {
                List<GH_LoadAggregate> gads = [];
                // The output is set only when both inputs are retrieved; otherwise the component
                // leaves its output empty.
                if (DA.GetDataList(1, gads))
                {
                    List<int> storeyIDs = new List<int>(gramids.Count);
                    for (int i = 0; i < gramids.Count; i++)
                        storeyIDs.Add(gramids[i].Value.ID);
                    List<GH_ResultsExtract> results = new List<GH_ResultsExtract>(gads.Count);
                    // The StructObj cast supplies the case ID. The type test sends true for a
                    // GH_LoadCaseCombo and false for a plain case.
                    for (int i = 0; i < gads.Count; i++)
                        results.Add(new GH_ResultsExtract(valroLixUtil.createResultStoreyMoments(storeyIDs, ((StructObj)gads[i].Value).ID, gads[i] is GH_LoadCaseCombo)));
                    DA.SetDataList(0, results);
                }
            }
        }

        public override bool Write(GH_IO.Serialization.GH_IWriter writer)
        {
            return base.Write(writer);
        }

        /// <summary>
        /// This GUID identifies the component in saved definitions and must stay fixed.
        /// </summary>
        public override Guid ComponentGuid { get { return new Guid("{0BB7A1F7-F626-43FA-81BE-544649F6A7BA}"); } }
        protected override System.Drawing.Bitmap Icon { get { return Properties.Resources.SSI_IFC_Building_Storey; } }
    }
}
