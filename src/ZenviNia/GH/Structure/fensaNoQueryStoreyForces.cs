/*
 * Grasshopper component that turns a list of storeys and a list of load cases or combinations into
 * storey force result queries, one query per case. The storey IDs are gathered once and shared by
 * every query. Each query is built by valroLixUtil.createResultStoreyForces, which gets the case
 * ID and a flag that is true when the case is a combination. The component only passes these
 * queries downstream and computes no forces itself.
 */
using Grasshopper.Kernel;
using ZenviNia.Structure;
using ZenviNia.Structure.Results;
using System;
using System.Collections.Generic;
using GH_IO.Serialization;

namespace ZenviNia.GH.Structure
{
	public class fensaNoQueryStoreyForces : GH_Component
    {
        public fensaNoQueryStoreyForces() : base(valroLix.mPref + "QueryStoreyForces", "ggQStoreyF", "Query Etabs storey forces from load cases and combinations", valroLix.mGHCat, valroLix.mGHSubCat + "Solver")
        {
        }
        public override GH_Exposure Exposure { get { return GH_Exposure.quinary; } }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Storey", "S", "Stories to retrieve results for", GH_ParamAccess.list);
            // Flattening collapses storeys from every input branch into one list, so each query
            // covers all supplied storeys.
            pManager[0].DataMapping = GH_DataMapping.Flatten;
            pManager.AddGenericParameter("Case", "C", "Analysis Case or Combination", GH_ParamAccess.list);
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Result Query", "Q", "Result Query", GH_ParamAccess.list);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            List<GH_Storey> gramids = new List<GH_Storey>();
            if (DA.GetDataList(0, gramids))
            {
                List<GH_LoadAggregate> gads = new List<GH_LoadAggregate>();
                if (DA.GetDataList(1, gads))
                {
                    List<int> storeyIDs = new List<int>(gramids.Count);
                    for (int i = 0; i < gramids.Count; i++)
                        storeyIDs.Add(gramids[i].Value.ID);
                    List<GH_ResultsExtract> results = new List<GH_ResultsExtract>(gads.Count);
                    // Output order follows the case input order. For example, two cases and three
                    // storeys give two queries, each over the same three IDs.
                    for (int i = 0; i < gads.Count; i++)
                        results.Add(new GH_ResultsExtract(valroLixUtil.createResultStoreyForces(storeyIDs, ((StructObj)gads[i].Value).ID, gads[i] is GH_LoadCaseCombo)));
                    DA.SetDataList(0, results);
                }
            }
        }

        /// <summary>
        /// Only defers to the base class, so the component saves no state of its own.
        /// </summary>
        public override bool Write(GH_IO.Serialization.GH_IWriter writer)
        {
            return base.Write(writer);
        }

        /// <summary>
        /// This GUID identifies the component in saved definitions and must not change.
        /// </summary>
        public override Guid ComponentGuid { get { return new Guid("{90BA0798-6D85-41FB-B300-B7B0B51CD427}"); } }
        protected override System.Drawing.Bitmap Icon { get { return Properties.Resources.NodeAttribute; } }
    }
}
