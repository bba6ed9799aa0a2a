/*
 * Collects optional section-level settings into one StructPropSec.Parameters and outputs it as
 * GH_StructPropSecParams. The settings are colour, section modifiers, concrete design attributes,
 * notional size, an automatic rigid zone flag, a name, an identifier and a geometry tolerance.
 * ggCreateSectionPropertySSID reads that wrapper on its input 3 and passes its Value to
 * valroLixUtil.allocateSection. SolveInstance reads the inputs by fixed index, builds the
 * Parameters through its constructor, and then sets the rigid zone flag and the notional size on
 * the result.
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
    public class ggFramePropertyParameters : valroLixCompStructureAttributeFrame
    {
        public ggFramePropertyParameters() : base(valroLix.mPref + "FramePropParams", "ggFPP", "Frame Property Parameters") { }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Frame Property Params", "P", "Frame Property Parameters", GH_ParamAccess.item);
        }
        /// <summary>
        /// Quarternary exposure places the component in the fourth toolbar group; other classes
        /// here share its name and nickname, and ComponentGuid tells them apart.
        /// </summary>
        public override GH_Exposure Exposure { get { return GH_Exposure.quarternary; } }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            // The trailing numbers are the indexes SolveInstance passes to GetData; inserting or
            // reordering inputs means updating every one of those calls.
            pManager.AddColourParameter("Color", "C", "Color", GH_ParamAccess.item, Color.Empty);//0
            pManager.AddGenericParameter("Property Section Modifier", "M", "Optional Property Section Modifiers", GH_ParamAccess.item);//1
            pManager.AddGenericParameter("Concrete Design Atts", "D", "Concrete Beam OR Concrete Column Design Attributes found under the Design Tab", GH_ParamAccess.item);//2
            pManager.AddGenericParameter("NotionalSize", "N", "NotionalSize", GH_ParamAccess.item);//3
            pManager.AddBooleanParameter("Auto Rigid Zone Col", "R", "Include and Automatic Rigid Zone over Columns for Property. ONLY APPLICABLE for Concrete Rectangular or Circlular Column Properties", GH_ParamAccess.item, false);//4
            pManager.AddTextParameter("Notes", "N", "Optional Notes", GH_ParamAccess.item, "");//5
            pManager.AddTextParameter("GUID", "G", "Optional Global Unique Identifier", GH_ParamAccess.item, "");//6
            pManager.AddNumberParameter("Tolerance for geometry detection", "T", "Tolerance for converting Geometry to user profile", GH_ParamAccess.item, 0.01 * GGRhino.GGRhino.mScaleToCAD);//7

            // Only inputs 0 to 3 are marked optional; inputs 4 to 7 carry defaults, so GetData
            // still yields a value when they are unconnected.
            pManager[0].Optional = pManager[1].Optional = true;
            pManager[2].Optional = pManager[3].Optional = true;
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            // This default mirrors the input's default, and GetData leaves a variable unchanged
            // when it returns false.
            double dTol = 0.01 * GGRhino.GGRhino.mScaleToCAD;
            Color clrD = Color.Empty;
            GH_Colour ghClr = new GH_Colour();
            StructPropSec.Section_Analysis mMod = null;
            GH_PropSecMod ghMod = new GH_PropSecMod();
            string sName = "";
            string sNote = "";
            // The insertion point is fixed at CENTROID; no input changes it.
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
            DA.GetData(4, ref bIncAutomaticRigidZone);
            // Input 5 fills sName, which becomes the Parameters name, and input 6 fills sNote,
            // which is parsed below as the identifier.
            DA.GetData(5, ref sName);
            DA.GetData(6, ref sNote);
            DA.GetData(7, ref dTol);

            // A fresh GUID is used unless input 6 holds text that Guid can parse; for example,
            // "abc" throws, the catch swallows the error and the random GUID stays, so each solve
            // gets a different ID.
            Guid ggID = Guid.NewGuid();
            try { if (!string.IsNullOrEmpty(sNote)) ggID = new Guid(sNote); }
            catch (Exception) { }
            StructPropSec.Parameters mParas = new StructPropSec.Parameters(mMod, sName, ggID, dTol, ghClr.Value, eInsert, mPSDsgnAtts);
            mParas.mIncAutomaticRigidZoneOverCol = bIncAutomaticRigidZone;
            GH_TimeDependentNotionalSize ghNS = null;
            // Notional size is assigned only when input 3 yields a value; otherwise mNotionalSize
            // keeps whatever the Parameters constructor set.
            if (DA.GetData(3, ref ghNS))
                mParas.mNotionalSize = ghNS.Value;

            GH_StructPropSecParams ghPsp = new GH_StructPropSecParams(mParas);
            DA.SetData(0, ghPsp);
        }
        public override Guid ComponentGuid { get { return new Guid("e0679efb-7a3e-4f95-8038-9fa6ab5125bc"); } }
        protected override System.Drawing.Bitmap Icon { get { return ZenviNia.Properties.Resources.props; } }
    }
}
