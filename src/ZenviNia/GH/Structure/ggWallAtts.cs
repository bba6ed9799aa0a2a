/*
 * Builds wall attributes for the area-creation path. Name, lowest node ID, lowest area ID and a
 * scaled node tolerance form a StructFiniteElemAtts. Auto-mesh settings, shell property modifiers,
 * and pier and spandrel labels are then set on it when supplied, and the result goes out as
 * GH_SAPAreaAtts. All eight inputs are optional, and the component holds no state between
 * solutions.
 */
using System;
using Grasshopper.Kernel;
using Rhino.Geometry;
using ZenviNia.Structure;
using ZenviNia.Structure.Elements;
using ZenviNia.Structure.Props;
using ZenviNia.GGRhino;
using System.Drawing;
using ZenviNia.Structure.SAP;

namespace ZenviNia.GH.Structure
{
    public class ggWallAtts : valroLixCompStructureAttributes
    {
        public ggWallAtts()
          : base(valroLix.mPref + "WallAtts", "ggWA", "Create Wall Attributes")
        {
        }
        public override GH_Exposure Exposure => GH_Exposure.quinary;
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddTextParameter("Name", "N", "Name of " + ggCreateFrame.mLabel, GH_ParamAccess.item, "");
            pManager.AddGenericParameter("AutoMesh", "A", "AutoMesh", GH_ParamAccess.item);
            pManager.AddGenericParameter("Modifiers", "M", "Shell Property Modifiers", GH_ParamAccess.item);
            pManager.AddIntegerParameter("Low Node ID", "NID", "Generated node id lowest number", GH_ParamAccess.item, 1);
            pManager.AddIntegerParameter("Low Area ID", "FID", "Generated frame id lowest number", GH_ParamAccess.item, 1);
            pManager.AddNumberParameter("Coincident Node Tol", "T", "Generated nodes coincidence tolerance for existing, negative to force creation, zero rhino plugin default", GH_ParamAccess.item, 0);
            pManager.AddGenericParameter("Pier Label", "P", "Pier Label to be assigned to the Wall element", GH_ParamAccess.item);
            pManager.AddGenericParameter("Spandrel Label", "S", "Spandrel Label  to be assigned to the Wall element", GH_ParamAccess.item);
            pManager[0].Optional = true;
            pManager[1].Optional = true;
            pManager[2].Optional = true;
            pManager[3].Optional = true;
            pManager[4].Optional = true;
            pManager[5].Optional = true;
            pManager[6].Optional = true;
            pManager[7].Optional = true;
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Wall Atts", "A", "Attributes of Etabs Wall Element", GH_ParamAccess.item);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            string name = "";
            DA.GetData(0, ref name);
            int iNodeID = 1;
            int iGroupID = 1;
            bool bAuto = false;
            // Index 4 is the area ID input (nickname FID) and feeds iGroupID, the constructor's
            // first argument; these indices must follow the registration order above.
            DA.GetData(3, ref iNodeID);
            DA.GetData(4, ref iGroupID);
            double dTol = 0;
            DA.GetData(5, ref dTol);
            // Tolerance is multiplied by the same CAD scale factor used for geometry, so it
            // matches the scaled coordinates; a zero tolerance stays zero.
            double dSmult = GGRhino.GGRhino.mScaleFromCAD;
            StructElem.StructFiniteElemAtts atts = new StructElem.StructFiniteElemAtts(iGroupID, name, 1, Color.Empty, bAuto, iNodeID, null, null, dTol * dSmult, 0);
            GH_PierLabel ghPier = null;
            GH_SpandrelLabel ghSpan = null;
            GH_ShellPropMod ghp = null;
            GH_AutoMeshWall ghau = null;
            // Each optional value is applied only when read, and an unconnected input leaves the
            // constructor's value in place.
            if (DA.GetData(1, ref ghau))
                atts.mAutoMesh = ghau.Value;
            if (DA.GetData(2, ref ghp))
                atts.mPropertyModifier = ghp.Value;
            // The labels contribute only their ID, so the attributes refer to pier and spandrel
            // labels by identifier rather than holding the label objects.
            if (DA.GetData(6, ref ghPier))
                atts.mPierLabel = ghPier.Value.ID;
            if (DA.GetData(7, ref ghSpan))
                atts.mSpandrelLabel = ghSpan.Value.ID;
            DA.SetData(0, new GH_SAPAreaAtts(atts));
        }
        public override bool Write(GH_IO.Serialization.GH_IWriter writer)
        {
            return (base.Write(writer));
        }
        public override Guid ComponentGuid
        {
            // Saved definitions locate this component by this GUID, so it must not change.
            get { return new Guid("675411ea-d4a3-4306-b470-f9d572c8ddf0"); }
        }
        protected override System.Drawing.Bitmap Icon => valroLix.mBeamAtt;
    }
}
