/*
 * Produces a GH_StructPropSecParams from colour, section modifier, name text, identifier text and
 * tolerance. Concrete design attributes are passed as null and the insertion point is fixed at
 * CENTROID. SolveInstance reads five inputs by index, resolves the identifier, and wraps the
 * constructed Parameters for output 0. The component is hidden and is told apart from the classes
 * with the same name by its ComponentGuid.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

using Rhino.Geometry;
using Grasshopper.Kernel;
using GH_IO.Serialization;
using ZenviNia.Structure;
using ZenviNia.Structure.SAP;
using ZenviNia.Structure.Props;
using Grasshopper.Kernel.Types;
using ZenviNia.GGRhino;
using ZenviNia.Structure.Design;

namespace ZenviNia.GH.Structure
{
    public class ggFramePropertyParametersSS2_OBSOLETE : valroLixCompStructureAttributeFrame
    {
        public ggFramePropertyParametersSS2_OBSOLETE() : base(valroLix.mPref + "FramePropParams", "ggFPP", "Frame Property Parameters") { }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Frame Prop Params", "P", "Frame Property Parameters", GH_ParamAccess.item);
        }

        public override GH_Exposure Exposure { get { return GH_Exposure.hidden; } }

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            // SolveInstance reads these by position 0 to 4; the GUID input at 3 is the only one
            // not marked optional, and it defaults to empty text.
            pManager.AddColourParameter("Color", "C", "Color", GH_ParamAccess.item, Color.Empty);//0
            pManager.AddGenericParameter("Property Section Modifier", "M", "Optional Property Section Modifiers", GH_ParamAccess.item);//1
            pManager.AddTextParameter("Notes", "N", "Optional Notes", GH_ParamAccess.item, "");//2
            pManager.AddTextParameter("GUID", "G", "Optional Global Unique Identifier", GH_ParamAccess.item, "");
            pManager.AddNumberParameter("Tolerance for geometry detection", "T", "Tolerance for converting Geometry to user profile", GH_ParamAccess.item, 0.01 * GGRhino.GGRhino.mScaleToCAD);

            // Index 1, the modifier, is marked optional so it may be left unconnected.
            pManager[0].Optional = pManager[1].Optional = pManager[2].Optional = pManager[4].Optional = true;
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            double dTol = 0.01 * GGRhino.GGRhino.mScaleToCAD;
            Color clrD = Color.Empty;
            GH_Colour ghClr = new GH_Colour();
            StructPropSec.Section_Analysis mMod = null;
            // ghMod starts null here, but it is only dereferenced after GetData returns true, so
            // mMod stays null when no modifier is read.
            GH_PropSecMod ghMod = null;
            string sName = "";
            string sNote = "";
            SAPSect.Cardinal eInsert = SAPSect.Cardinal.CENTROID;
            if (DA.GetData(0, ref ghClr))
                clrD = ghClr.Value;
            if (DA.GetData(1, ref ghMod))
                mMod = ghMod.Value;
            // Input 2 fills sName, which becomes the Parameters name; input 3 fills sNote, which
            // is parsed below as the identifier.
            DA.GetData(2, ref sName);
            DA.GetData(3, ref sNote);
            DA.GetData(4, ref dTol);

            // Text that does not parse as a GUID is ignored and the random GUID kept, so the
            // output ID differs on each solve unless a valid GUID is supplied.
            Guid ggID = Guid.NewGuid();
            try { if (!string.IsNullOrEmpty(sNote)) ggID = new Guid(sNote); }
            catch (Exception) { }
            // The last argument is null because this component supplies no concrete design
            // attributes.
            GH_StructPropSecParams ghPsp = new GH_StructPropSecParams(new StructPropSec.Parameters(mMod, sName, ggID, dTol, ghClr.Value, eInsert, null));
            DA.SetData(0, ghPsp);
        }
        public override Guid ComponentGuid { get { return new Guid("{1F180094-5478-48AF-9EFF-ECC8CED6B67F}"); } }
        protected override System.Drawing.Bitmap Icon { get { return ZenviNia.Properties.Resources.props; } }
    }
}
