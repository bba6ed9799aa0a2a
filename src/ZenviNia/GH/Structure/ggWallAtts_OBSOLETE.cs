/*
 * Builds a StructFiniteElemAtts for a wall area element and outputs it wrapped as GH_SAPAreaAtts.
 * The inputs are an optional name, starting node and area IDs, a coincident-node tolerance, and
 * optional pier and spandrel labels. It matches ggWallAtts2_OBSOLETE except that it has no
 * Modifiers input, so every later input sits one index lower. All six inputs are optional and the
 * output is set on every solve, using an empty name, IDs of 1 and zero tolerance when nothing is
 * wired.
 */
using System;

using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using ZenviNia.Structure;
using ZenviNia.Structure.Elements;
using ZenviNia.Structure.SAP;
using Rhino.Geometry;
using System.Drawing;
using System.Windows.Forms;

namespace ZenviNia.GH.Structure
{
    /// <summary>
    /// Component to create Etabs attributes suitable for wall element
    /// </summary>
    public class ggWallAtts_OBSOLETE : valroLixCompStructureAttributes
    {
        /// <summary>
        /// Initializes a new instance of the ggWallAtts_OBSOLETE class.
        /// </summary>
        public ggWallAtts_OBSOLETE()
          : base(valroLix.mPref + "WallAtts", "ggWA", "Create Wall Attributes")
        {
        }
        public override GH_Exposure Exposure => GH_Exposure.hidden;
        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            pManager.AddTextParameter("Name", "N", "Name of " + ggCreateFrame.mLabel, GH_ParamAccess.item, "");
            pManager.AddIntegerParameter("Low Node ID", "NID", "Generated node id lowest number", GH_ParamAccess.item, 1);
            pManager.AddIntegerParameter("Low Area ID", "FID", "Generated frame id lowest number", GH_ParamAccess.item, 1);
            pManager.AddNumberParameter("Coincident Node Tol", "T", "Generated nodes coincidence tolerance for existing, negative to force creation, zero rhino plugin default", GH_ParamAccess.item, 0);
            pManager.AddGenericParameter("Pier Label", "P", "Pier Label to be assigned to the Wall element", GH_ParamAccess.item);
            pManager.AddGenericParameter("Spandrel Label", "S", "Spandrel Label  to be assigned to the Wall element", GH_ParamAccess.item);
            // Because every input is optional, SolveInstance runs and produces attributes even
            // when nothing is connected.
            pManager[0].Optional = pManager[1].Optional = pManager[2].Optional = pManager[3].Optional = pManager[4].Optional = pManager[5].Optional = true;
        }

        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Wall Atts", "A", "Attributes of Etabs Wall Element", GH_ParamAccess.item);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            string sLabel = "";
            DA.GetData(0, ref sLabel);
            // Both start at 1 to match the registered defaults, which covers an input that
            // supplies no value.
            int nNodeId = 1, nAreaId = 1;
            bool bDefineOnly = false;
            DA.GetData(1, ref nNodeId);
            DA.GetData(2, ref nAreaId);
            double dTol = 0;
            DA.GetData(3, ref dTol);
            // The tolerance is scaled by this factor; for example, if the factor were 0.5, an
            // input of 4 would be stored as 2, while zero and negative inputs keep their sign.
            double dScale = ZenviNia.GGRhino.GGRhino.mScaleFromCAD;
            // The area ID is the first argument and the starting node ID the sixth; the colour is
            // left empty and define-only is false for every wall created here.
            StructElem.StructFiniteElemAtts att = new StructElem.StructFiniteElemAtts(nAreaId, sLabel, 1, Color.Empty, bDefineOnly, nNodeId, null, null, dTol * dScale, 0);

            GH_PierLabel pla = null;
            GH_SpandrelLabel sla = null;
            // Only the label IDs are stored; an unconnected label leaves the matching pier or
            // spandrel field as the constructor set it.
            if (DA.GetData(4, ref pla))
                att.mPierLabel = pla.Value.ID;
            if (DA.GetData(5, ref sla))
                att.mSpandrelLabel = sla.Value.ID;
            DA.SetData(0, new GH_SAPAreaAtts(att));
        }

        /// <summary>
        /// Hands serialization straight to the base class, so this component writes no state of its
        /// own.
        /// </summary>
        public override bool Write(GH_IO.Serialization.GH_IWriter writer)
        {
            return base.Write(writer);
        }

        /// <summary>
        /// Each component must have a unique Guid to identify it. 
        /// It is vital this Guid doesn't change otherwise old ghx files 
        /// that use the old ID will partially fail during loading.
        /// </summary>
        public override Guid ComponentGuid
        {
            get { return new Guid("{59783FB1-F8D5-46E7-BF97-F5CE3A2FB9F5}"); }
        }
        protected override System.Drawing.Bitmap Icon => valroLix.mBeamAtt;
    }
}
