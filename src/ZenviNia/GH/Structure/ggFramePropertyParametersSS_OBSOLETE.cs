/*
 * Builds a GH_StructPropSecParams from colour, a chosen insertion point, section modifier, name
 * text, identifier text and tolerance, passing null for concrete design attributes. Unlike the
 * other parameter components here, it takes the insertion point from an integer input that is cast
 * to SAPSect.Cardinal. That input is a ParameterInsertPoint whose persistent data starts at
 * CENTROID and which valroLixBasic.setIntParameterWithEnum configures with the enum's member
 * names. The component is hidden and is identified by its ComponentGuid.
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
    public class ggFramePropertyParametersSS_OBSOLETE : valroLixCompStructureAttributeFrame
    {
        public ggFramePropertyParametersSS_OBSOLETE() : base(valroLix.mPref + "FramePropParams", "ggFPP", "Frame Property Parameters") { }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Frame Property Params", "P", "Frame Property Parameters", GH_ParamAccess.item);
        }

        public override GH_Exposure Exposure { get { return GH_Exposure.hidden; } }

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddColourParameter("Color", "C", "Color", GH_ParamAccess.item, Color.Empty);//0
            // The default value stored here is the raw enum value, which the solve reads back.
            ParameterInsertPoint ppAnalPoint = new ParameterInsertPoint();
            ppAnalPoint.SetPersistentData(new Grasshopper.Kernel.Types.GH_Integer((int)SAPSect.Cardinal.CENTROID));
            valroLixBasic.setIntParameterWithEnum(ppAnalPoint, Enum.GetNames(typeof(SAPSect.Cardinal)));
            pManager.AddParameter(ppAnalPoint, "Insert Point", "I", "Insert Point", GH_ParamAccess.item);//1
            pManager.AddGenericParameter("Property Section Modifier", "M", "Optional Property Section Modifiers", GH_ParamAccess.item);//2
            pManager.AddTextParameter("Notes", "N", "Optional Notes", GH_ParamAccess.item, "");//3
            pManager.AddTextParameter("GUID", "G", "Optional Global Unique Identifier", GH_ParamAccess.item, "");
            pManager.AddNumberParameter("Tolerance for geometry detection", "T", "Tolerance for converting Geometry to user profile", GH_ParamAccess.item, 0.01 * GGRhino.GGRhino.mScaleToCAD);

            // Inputs 1, 3 and 4 are not marked optional; input 1 still has its CENTROID persistent
            // value, and inputs 3 and 4 default to empty text.
            pManager[0].Optional = pManager[2].Optional = pManager[5].Optional = true;
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            double dTol = 0.01 * GGRhino.GGRhino.mScaleToCAD;
            Color clrD = Color.Empty;
            GH_Colour ghClr = new GH_Colour();
            StructPropSec.Section_Analysis mMod = null;
            GH_PropSecMod ghMod = null;
            string sName = "";
            string sNote = "";
            SAPSect.Cardinal eInsert = SAPSect.Cardinal.CENTROID;
            if (DA.GetData(0, ref ghClr))
                clrD = ghClr.Value;
            // index starts at 0 and the cast below always runs, so if GetData returns false,
            // eInsert becomes the Cardinal with value 0 rather than keeping its CENTROID
            // initialiser.
            int index = 0;
            // Input 1 is read as an integer index: the position of the name, which is the enum value.
            DA.GetData(1, ref index);
            try
            {
                // The integer is cast as is; for example, the persisted default (int)CENTROID
                // casts back to CENTROID.
                eInsert = (SAPSect.Cardinal)index;
            }
            catch (Exception) { }
            if (DA.GetData(2, ref ghMod))
                mMod = ghMod.Value;
            // Input 3 becomes the Parameters name, and input 4 the identifier text.
            DA.GetData(3, ref sName);
            DA.GetData(4, ref sNote);
            DA.GetData(5, ref dTol);

            // Input 4 replaces the random GUID only if it parses; parse failures are swallowed.
            Guid ggID = Guid.NewGuid();
            try { if (!string.IsNullOrEmpty(sNote)) ggID = new Guid(sNote); }
            catch (Exception) { }
            // The chosen eInsert is passed to Parameters here, whereas the other parameter
            // components in this document always pass CENTROID.
            GH_StructPropSecParams ghPsp = new GH_StructPropSecParams(new StructPropSec.Parameters(mMod, sName, ggID, dTol, ghClr.Value, eInsert, null));
            DA.SetData(0, ghPsp);
        }
        public override Guid ComponentGuid { get { return new Guid("{0D915255-B762-489E-B709-54B4D0190B61}"); } }
        protected override System.Drawing.Bitmap Icon { get { return ZenviNia.Properties.Resources.props; } }
    }
}
