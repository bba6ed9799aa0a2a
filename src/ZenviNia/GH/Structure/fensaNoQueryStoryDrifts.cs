/*
 * Grasshopper component that turns a list of storeys and a list of load cases or combinations into
 * storey drift result queries, one per case. Unlike the force and moment components, it also
 * requires both input lists to be non-empty before it produces output. The storey IDs are gathered
 * once and shared by every valroLixUtil.createResultStoreyDrifts call. Each call also receives the
 * case ID and a flag that marks combinations.
 */
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using ZenviNia.Structure.Results;
using ZenviNia.Structure;
using System;
using System.Collections.Generic;
using System.Linq;
using GH_IO.Serialization;

namespace ZenviNia.GH.Structure
{
	public class fensaNoQueryStoryDrifts : GH_Component
    {
        public fensaNoQueryStoryDrifts() : base(valroLix.mPref + "QueryStoryDrifts", "ggQStoreyD", "Query Etabs Storey Drifts", valroLix.mGHCat, valroLix.mGHSubCat + "Solver")
        {
        }
        public override GH_Exposure Exposure { get { return GH_Exposure.quinary; } }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Storey", "S", "Stories to retrieve results for", GH_ParamAccess.list);
            // Flattening joins storeys from all input branches into one list, so that each query
            // spans every storey.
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
            // An empty storey list stops the component here, so no query is built with zero
            // storeys.
            if (DA.GetDataList(0, gramids) && gramids.Count > 0)
            {
                List<GH_LoadAggregate> gads = [];
                // An empty case list likewise leaves the output unset.
                if (DA.GetDataList(1, gads) && gads.Count > 0)
                {
                    List<int> storeyIDs = new List<int>(gramids.Count);
                    for (int i = 0; i < gramids.Count; i++)
                        storeyIDs.Add(gramids[i].Value.ID);
                    List<GH_ResultsExtract> results = new List<GH_ResultsExtract>(gads.Count);
                    // Queries come out in case input order. For example, three cases give three
                    // queries over the same storey IDs. The flag is true only for a
                    // GH_LoadCaseCombo.
                    for (int i = 0; i < gads.Count; i++)
                        results.Add(new GH_ResultsExtract(valroLixUtil.createResultStoreyDrifts(storeyIDs, ((StructObj)gads[i].Value).ID, gads[i] is GH_LoadCaseCombo)));
                    DA.SetDataList(0, results);
                }
            }
        }

        public override bool Write(GH_IO.Serialization.GH_IWriter writer)
        {
            return base.Write(writer);
        }

        /// <summary>
        /// This GUID identifies the component in saved definitions and must not change.
        /// </summary>
        public override Guid ComponentGuid { get { return new Guid("{95927D2C-5C65-45E0-98B9-753E37E124B0}"); } }
        protected override System.Drawing.Bitmap Icon { get { return Properties.Resources.SSI_IFC_Building_Storey; } }
    }
}
