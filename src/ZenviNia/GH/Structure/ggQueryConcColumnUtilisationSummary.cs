/*
 * Grasshopper component that reads the ID of each frame element it is given and passes the ID list
 * to valroLixUtil.createResultConcColumnUtilisationSummary. It emits the returned object, wrapped
 * in a GH_ResultsExtract, as a single output item. The class has no fields, so each solve depends
 * only on its input.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;

using Grasshopper;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Data;
using Grasshopper.Kernel.Types;
using Grasshopper.Kernel.Parameters;
using Grasshopper.Kernel.Attributes;
using Grasshopper.GUI;
using Grasshopper.GUI.Canvas;
using Grasshopper.Kernel.Special;

using Rhino;
using Rhino.DocObjects;
using Rhino.Geometry;
using Rhino.UI;

using ZenviNia.Structure;

namespace ZenviNia.GH.Structure
{
    public class ggQueryConcColumnUtilisationSummary : Grasshopper.Kernel.GH_Component
    {
        public ggQueryConcColumnUtilisationSummary() : base(valroLix.mPref +"QueryConceteColumnDesignSummary", "ggQCCDS", "Query " + ggCreateFrame.mLabel + " Element Summary Utilisations", valroLix.mGHCat, valroLix.mGHSubCat + "Verify") { }
        public override GH_Exposure Exposure => GH_Exposure.quinary;
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Frame Elements", "E", "Frame Elements", GH_ParamAccess.list);
            // Flatten mapping merges any incoming tree into one list before solving. One solve
            // therefore sees every element and produces one query, rather than one query per
            // branch.
            pManager[0].DataMapping = GH_DataMapping.Flatten; ;
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Result Query", "Q", "Result Query", GH_ParamAccess.item);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            List<GH_Beam> gh = new List<GH_Beam>();
            // When GetDataList returns false, the output is left unset.
            if (DA.GetDataList(0, gh))
            {
                List<int> ids = new List<int>(gh.Count);
                // IDs keep input order and duplicates pass through unchanged; elements with IDs 5,
                // 3, 5 give [5, 3, 5].
                for (int i = 0; i < gh.Count; i++)
                    ids.Add(gh[i].Value.ID);
                GH_ResultsExtract query = new GH_ResultsExtract(valroLixUtil.createResultConcColumnUtilisationSummary(ids));
                DA.SetData(0, query);
            }
        }

        public override bool Write(GH_IO.Serialization.GH_IWriter writer)
        {
            return base.Write(writer);
        }
        /// <summary>
        /// The GUID identifies the component in saved definitions; changing it stops those
        /// definitions from finding this component.
        /// </summary>
        public override Guid ComponentGuid => new Guid("{137A6E56-7E2B-4C93-8A2C-0C0DA84CF51A}");
        protected override System.Drawing.Bitmap Icon => ZenviNia.Properties.Resources.BeamAttribute;
    }
}
