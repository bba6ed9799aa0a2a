/*
 * Builds a shear-wall pier summary result query from one pier label and an optional list of
 * storeys. SolveInstance reads the label, falling back to the input's text form when it is not a
 * pier label, and stops with no output when that text is empty. It then turns any supplied storeys
 * into their IDs and passes both to valroLixUtil.createResultShearWallDesignPierSummary. The
 * returned query is wrapped in a GH_ResultsExtract and sent to the single output.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using ZenviNia;
using ZenviNia.Structure.Results;
using ZenviNia.Structure;

namespace ZenviNia.GH.Structure
{
    public class ggQueryShearWallDesignPierSummary : GH_Component
    {
        public ggQueryShearWallDesignPierSummary()
          : base(valroLix.mPref + "QueryShearWallDesignPierSummary", "ggQSWDPS", "Query Shear Wall Design Summary Utilisations",
                valroLix.mGHCat, valroLix.mGHSubCat + "Verify")
        { }
        public override GH_Exposure Exposure { get { return GH_Exposure.quinary; } }

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Pier Label", "P", "Pier Labels for Which to Query Shear Wall design", GH_ParamAccess.item);
            pManager.AddGenericParameter("Building Stories", "S", "Optional Building Stories in which to filter shear wall design results for. Defaults to all Available stories", GH_ParamAccess.list);
            // Flatten collapses an incoming tree into one branch before solving, so labels
            // arriving in several branches are handled as one stream of items.
            pManager[0].DataMapping = GH_DataMapping.Flatten;
            // Optional, so the component still solves when no storeys are wired; the storey ID
            // list then stays empty.
            pManager[1].Optional = true;
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Result Query", "Q", "Result Query", GH_ParamAccess.item);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            List<GH_Storey> stories = new List<GH_Storey>();
            IGH_Goo goo = null;
            if (DA.GetData(0, ref goo))
            {
                // A GH_PierLabel supplies its Name; any other input falls back to ToString, so
                // plain text also works as a label.
                GH_PierLabel lbl = goo as GH_PierLabel;
                string label = "";
                if (lbl != null)
                    label = lbl.Value.Name;
                else
                    label = goo.ToString();
                // An empty label leaves the output unset for this solve instead of producing a
                // query.
                if (string.IsNullOrEmpty(label))
                {
                    return;
                }

                List<int> storyIDs = new List<int>();
                if (DA.GetDataList(1, stories))
                {
                    // Only the storey IDs reach the query; for example, storeys with IDs 3 and 5
                    // give [3, 5].
                    storyIDs = stories.ConvertAll(x => x.Value.ID);
                }

                GH_ResultsExtract rq = new GH_ResultsExtract(valroLixUtil.createResultShearWallDesignPierSummary(label, storyIDs));
                DA.SetData(0, rq);
            }
        }

        public override bool Write(GH_IO.Serialization.GH_IWriter writer)
        {
            return base.Write(writer);
        }

        public override Guid ComponentGuid
        {
            get { return new Guid("{26D80BA8-2CDF-4040-97CA-BCCC42E8D042}"); }
        }

        protected override System.Drawing.Bitmap Icon => Properties.Resources.acWall;
    }
}
