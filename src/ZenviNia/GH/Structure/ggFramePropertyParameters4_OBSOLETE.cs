/*
 * Builds the same StructPropSec.Parameters output as ggFramePropertyParameters but without the
 * notional size input, so every input from the rigid zone flag onward sits one index lower. The
 * rigid zone flag is set through an object initializer on the constructed Parameters, and the
 * wrapper then goes to output 0. The component is hidden, and its own ComponentGuid separates it
 * from the other classes that share its name and nickname.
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
    public class ggFramePropertyParameters4_OBSOLETE : valroLixCompStructureAttributeFrame
    {
        public ggFramePropertyParameters4_OBSOLETE() : base(valroLix.mPref + "FramePropParams", "ggFPP", "Frame Property Parameters") { }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Frame Property Params", "P", "Frame Property Parameters", GH_ParamAccess.item);
        }
        /// <summary>
        /// Hidden exposure keeps the component off the toolbar while definitions that already
        /// contain it can still use it.
        /// </summary>
        public override GH_Exposure Exposure { get { return GH_Exposure.hidden; } }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            // The //N markers give the GetData indexes used in SolveInstance; reordering inputs
            // means updating those calls.
            pManager.AddColourParameter("Color", "C", "Color", GH_ParamAccess.item, Color.Empty);//0
            pManager.AddGenericParameter("Property Section Modifier", "M", "Optional Property Section Modifiers", GH_ParamAccess.item);//1
            pManager.AddGenericParameter("Concrete Design Atts", "D", "Concrete Beam OR Concrete Column Design Attributes found under the Design Tab", GH_ParamAccess.item);//2
            pManager.AddBooleanParameter("Auto Rigid Zone Col", "R", "Include and Automatic Rigid Zone over Columns for Property. ONLY APPLICABLE for Concrete Rectangular or Circlular Column Properties", GH_ParamAccess.item, false);//3
            pManager.AddTextParameter("Notes", "N", "Optional Notes", GH_ParamAccess.item, "");//4
            pManager.AddTextParameter("GUID", "G", "Optional Global Unique Identifier", GH_ParamAccess.item, "");//5
            pManager.AddNumberParameter("Tolerance for geometry detection", "T", "Tolerance for converting Geometry to user profile", GH_ParamAccess.item, 0.01 * GGRhino.GGRhino.mScaleToCAD);//6

            // Inputs 0 to 2 are marked optional; inputs 3 to 6 supply their defaults when
            // unconnected.
            pManager[0].Optional = pManager[1].Optional = true;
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
            // CENTROID is fixed here; no input sets the insertion point.
            SAPSect.Cardinal eInsert = SAPSect.Cardinal.CENTROID;
            if (DA.GetData(0, ref ghClr))
                clrD = ghClr.Value;
            if (DA.GetData(1, ref ghMod))
                mMod = ghMod.Value;

            GH_FramePropConcreteDesignAtts ghConcDsgnAtts = null;
            SAPDesignConcreteElementAtts mPSDsgnAtts = null;
            if (DA.GetData(2, ref ghConcDsgnAtts))
                mPSDsgnAtts = ghConcDsgnAtts.Value;

            bool bIncAutomaticRigidZone = false;
            DA.GetData(3, ref bIncAutomaticRigidZone);
            // Input 4 becomes the Parameters name and input 5 the identifier text.
            DA.GetData(4, ref sName);
            DA.GetData(5, ref sNote);
            DA.GetData(6, ref dTol);

            // Guid.NewGuid is kept unless input 5 parses as a GUID; parse failures are swallowed,
            // so malformed text gives a new random ID on each solve.
            Guid ggID = Guid.NewGuid();
            try { if (!string.IsNullOrEmpty(sNote)) ggID = new Guid(sNote); }
            catch (Exception) { }
            // The initializer sets mIncAutomaticRigidZoneOverCol after the constructor runs, with
            // the same effect as the two-step assignment in ggFramePropertyParameters.
            GH_StructPropSecParams ghPsp = new GH_StructPropSecParams(new StructPropSec.Parameters(mMod, sName, ggID, dTol, ghClr.Value, eInsert, mPSDsgnAtts){mIncAutomaticRigidZoneOverCol=bIncAutomaticRigidZone});
            DA.SetData(0, ghPsp);
        }
        /// <summary>
        /// This GUID, not the shared display name, identifies the component in saved definitions.
        /// </summary>
        public override Guid ComponentGuid { get { return new Guid("{C7384ED1-8F01-4C24-B0CB-AB4ACF242955}"); } }
        protected override System.Drawing.Bitmap Icon { get { return ZenviNia.Properties.Resources.props; } }
    }
}
