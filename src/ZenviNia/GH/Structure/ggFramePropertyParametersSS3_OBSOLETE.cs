/*
 * Builds a GH_StructPropSecParams from colour, section modifier, concrete design attributes, name
 * text, identifier text and tolerance, with the insertion point fixed at CENTROID. It matches
 * ggFramePropertyParameters4_OBSOLETE except for the automatic rigid zone flag, so no rigid zone
 * value is set on the Parameters. SolveInstance reads six inputs by index and wraps the
 * constructed Parameters for output 0. The component is hidden and is identified by its
 * ComponentGuid.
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
    public class ggFramePropertyParametersSS3_OBSOLETE : valroLixCompStructureAttributeFrame
    {
        public ggFramePropertyParametersSS3_OBSOLETE() : base(valroLix.mPref + "FramePropParams", "ggFPP", "Frame Property Parameters") { }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Frame Property Params", "P", "Frame Property Parameters", GH_ParamAccess.item);
        }

        public override GH_Exposure Exposure { get { return GH_Exposure.hidden; } }

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            // SolveInstance reads these by position 0 to 5; inputs 4 and 5 have no //N marker but
            // are read as the identifier text and the tolerance.
            pManager.AddColourParameter("Color", "C", "Color", GH_ParamAccess.item, Color.Empty);//0
            pManager.AddGenericParameter("Property Section Modifier", "M", "Optional Property Section Modifiers", GH_ParamAccess.item);//1
            pManager.AddGenericParameter("Concrete Design Atts", "D", "Concrete Beam OR Concrete Column Design Attributes found under the Design Tab", GH_ParamAccess.item);//2
            pManager.AddTextParameter("Notes", "N", "Optional Notes", GH_ParamAccess.item, "");//3
            pManager.AddTextParameter("GUID", "G", "Optional Global Unique Identifier", GH_ParamAccess.item, "");
            pManager.AddNumberParameter("Tolerance for geometry detection", "T", "Tolerance for converting Geometry to user profile", GH_ParamAccess.item, 0.01 * GGRhino.GGRhino.mScaleToCAD);

            // Across these two statements every input except the GUID at 4 is marked optional; the
            // GUID input still defaults to empty text.
            pManager[0].Optional = pManager[1].Optional = pManager[3].Optional = pManager[5].Optional = true;
            pManager[2].Optional = true;
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            double dTol = 0.01 * GGRhino.GGRhino.mScaleToCAD;
            Color clrD = Color.Empty;
            GH_Colour ghClr = new GH_Colour();
            StructPropSec.Section_Analysis mMod = null;
            GH_PropSecMod ghMod = new GH_PropSecMod();
            string sName = "";
            string sNote = "";
            SAPSect.Cardinal eInsert = SAPSect.Cardinal.CENTROID;
            if (DA.GetData(0, ref ghClr))
                clrD = ghClr.Value;
            if (DA.GetData(1, ref ghMod))
                mMod = ghMod.Value;

            // Design attributes stay null unless input 2 yields a value, and that null is passed
            // on to the Parameters constructor.
            GH_FramePropConcreteDesignAtts ghConcDsgnAtts = null;
            SAPDesignConcreteElementAtts mPSDsgnAtts = null;
            if (DA.GetData(2, ref ghConcDsgnAtts))
                mPSDsgnAtts = ghConcDsgnAtts.Value;

            // Input 3 becomes the Parameters name, and input 4 the identifier text.
            DA.GetData(3, ref sName);
            DA.GetData(4, ref sNote);
            DA.GetData(5, ref dTol);

            // A valid GUID in input 4 replaces the random one; otherwise the parse failure is
            // swallowed and each solve gets a new ID.
            Guid ggID = Guid.NewGuid();
            try { if (!string.IsNullOrEmpty(sNote)) ggID = new Guid(sNote); }
            catch (Exception) { }
            GH_StructPropSecParams ghPsp = new GH_StructPropSecParams(new StructPropSec.Parameters(mMod, sName, ggID, dTol, ghClr.Value, eInsert, mPSDsgnAtts));
            DA.SetData(0, ghPsp);
        }
        public override Guid ComponentGuid { get { return new Guid("{B6308BEC-C434-477E-886D-CB5CFC5208D7}"); } }
        protected override System.Drawing.Bitmap Icon { get { return ZenviNia.Properties.Resources.props; } }
    }
}
