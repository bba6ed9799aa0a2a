/*
 * Builds a StructFiniteElemAtts for a wall area element and outputs it wrapped as GH_SAPAreaAtts.
 * The inputs are an optional name, shell property modifiers, starting node and area IDs, a
 * coincident-node tolerance, and optional pier and spandrel labels. Every input is optional and
 * SolveInstance does not check any read before setting the output, falling back to an empty name,
 * IDs of 1 and a tolerance of zero. The component is hidden from the toolbar; it shares its name
 * and nickname with ggWallAtts_OBSOLETE but has its own GUID and adds the Modifiers input at index
 * 1.
 */
using System;
using System.Drawing;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using ZenviNia.Structure;
using ZenviNia.Structure.SAP;
using ZenviNia.Structure.Elements;
using Rhino.Geometry;

namespace ZenviNia.GH.Structure
{
    public class ggWallAtts2_OBSOLETE : valroLixCompStructureAttributes
    {
        /// <summary>
        /// Initializes a new instance of the ggWallAtts2_OBSOLETE class.
        /// </summary>
        public ggWallAtts2_OBSOLETE()
          : base(valroLix.mPref + "WallAtts", "ggWA", "Create Wall Attributes")
        {
        }
        public override GH_Exposure Exposure => GH_Exposure.hidden;
        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            pManager.AddTextParameter("Name", "N", "Name of " + ggCreateFrame.mLabel, GH_ParamAccess.item, "");
            pManager.AddGenericParameter("Modifiers", "M", "Shell Property Modifiers", GH_ParamAccess.item);
            pManager.AddIntegerParameter("Low Node ID", "NID", "Generated node id lowest number", GH_ParamAccess.item, 1);
            pManager.AddIntegerParameter("Low Area ID", "FID", "Generated frame id lowest number", GH_ParamAccess.item, 1);
            pManager.AddNumberParameter("Coincident Node Tol", "T", "Generated nodes coincidence tolerance for existing, negative to force creation, zero rhino plugin default", GH_ParamAccess.item, 0);
            pManager.AddGenericParameter("Pier Label", "P", "Pier Label to be assigned to the Wall element", GH_ParamAccess.item);
            pManager.AddGenericParameter("Spandrel Label", "S", "Spandrel Label  to be assigned to the Wall element", GH_ParamAccess.item);
            // All seven inputs are optional, so the component runs even with nothing connected.
            pManager[0].Optional = pManager[1].Optional = pManager[2].Optional = pManager[3].Optional = pManager[4].Optional = pManager[5].Optional = pManager[6].Optional = true;
        }

        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Wall Atts", "A", "Attributes of Etabs Wall Element", GH_ParamAccess.item);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            string sLabel = "";
            DA.GetData(0, ref sLabel);
            int nNodeId = 1, nAreaId = 1;
            // Define-only is always false for walls created here and is passed straight into the
            // attribute constructor.
            bool bDefineOnly = false;
            DA.GetData(2, ref nNodeId);
            DA.GetData(3, ref nAreaId);
            double dTol = 0;
            DA.GetData(4, ref dTol);
            // The tolerance is multiplied by this factor before it is stored; a negative input
            // stays negative and zero stays zero, so the force-creation and plugin-default
            // meanings from the input description hold after scaling.
            double dScale = ZenviNia.GGRhino.GGRhino.mScaleFromCAD;
            // The area ID is the first argument and the starting node ID the sixth; the colour,
            // the two nulls and the trailing zero are fixed for every wall built here.
            StructElem.StructFiniteElemAtts att = new StructElem.StructFiniteElemAtts(nAreaId, sLabel, 1, Color.Empty, bDefineOnly, nNodeId, null, null, dTol * dScale, 0);

            GH_PierLabel pla = null;
            GH_SpandrelLabel sla = null;
            GH_ShellPropMod mod = null;
            // Modifiers, pier and spandrel are applied only when connected; for the labels only
            // the ID is stored on the attributes, not the label object.
            if (DA.GetData(1, ref mod))
                att.mPropertyModifier = mod.Value;
            if (DA.GetData(5, ref pla))
                att.mPierLabel = pla.Value.ID;
            if (DA.GetData(6, ref sla))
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
            get { return new Guid("95d4f0ee-b645-4d38-af0e-bfaffab99b5c"); }
        }
        protected override System.Drawing.Bitmap Icon => valroLix.mBeamAtt;
    }
}
