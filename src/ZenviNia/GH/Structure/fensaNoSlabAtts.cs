/*
 * Builds a StructFiniteElemAtts for slabs from optional inputs and wraps it as GH_SAPAreaAtts, the
 * type the wall-creation component reads as its attributes input. Name, lowest node ID, lowest
 * area ID and node tolerance go into the constructor, with the tolerance multiplied by the CAD
 * scale factor. Property modifiers and an area spring are set on the object afterwards, only when
 * supplied. The obsolete variant lacks the modifiers input, so from its second input on its
 * indices sit one lower.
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
    /// <summary>
    /// Current slab attributes component; inserting Modifiers at index 1 makes its input indices
    /// differ from those of ggSlabAtts_OBSOLETE.
    /// </summary>
    public class ggSlabAtts : valroLixCompStructureAttributes
    {
        public ggSlabAtts()
          : base(valroLix.mPref + "SlabAtts", "ggSA", "Create Slab Attributes")
        {
        }
        public override GH_Exposure Exposure => GH_Exposure.quinary;
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddTextParameter("Name", "N", "Name of " + ggCreateFrame.mLabel, GH_ParamAccess.item, "");
            pManager.AddGenericParameter("Modifiers", "M", "Shell Property Modifiers", GH_ParamAccess.item);
            pManager.AddIntegerParameter("Low Node ID", "NID", "Generated node id lowest number", GH_ParamAccess.item, 1);
            pManager.AddIntegerParameter("Low Area ID", "AID", "Generated area id lowest number", GH_ParamAccess.item, 1);
            pManager.AddNumberParameter("Coincident Node Tol", "T", "Generated nodes coincidence tolerance for existing, negative to force creation, zero rhino plugin default", GH_ParamAccess.item, 0);
            pManager.AddGenericParameter("Area Spring", "S", "Assign an Area Spring Definition to the Slab Element", GH_ParamAccess.item);
            // Every input is optional; the defaults given at registration (empty name, IDs of 1,
            // tolerance 0) apply when nothing is connected.
            pManager[0].Optional = true;
            pManager[1].Optional = true;
            pManager[2].Optional = true;
            pManager[3].Optional = true;
            pManager[4].Optional = true;
            pManager[5].Optional = true;
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Slab Atts", "A", "Attributes of Etabs Slab Element", GH_ParamAccess.item);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            string name = "";
            DA.GetData(0, ref name);
            // These initial values match the registered defaults, so a failed read leaves the same
            // values a default would give.
            int iNodeID = 1;
            int iGroupID = 1;
            bool bAuto = false;
            // Indices 2, 3 and 4 must track the registration order; the area ID is read into
            // iGroupID and becomes the constructor's first argument.
            DA.GetData(2, ref iNodeID);
            DA.GetData(3, ref iGroupID);
            double dTol = 0;
            DA.GetData(4, ref dTol);
            // The tolerance is scaled like geometry: a zero tolerance stays zero after scaling,
            // and with a factor of 1000 a tolerance of 0.5 would become 500.
            double dSmult = GGRhino.GGRhino.mScaleFromCAD;
            // bAuto is fixed to false, and the remaining constructor arguments are constants.
            StructElem.StructFiniteElemAtts atts = new StructElem.StructFiniteElemAtts(iGroupID, name, 1, Color.Empty, bAuto, iNodeID, null, null, dTol * dSmult, 0);
            GH_ShellPropMod ghp = null;
            // Modifiers and spring are assigned only on a successful read; otherwise those fields
            // keep what the constructor gave them.
            if (DA.GetData(1, ref ghp))
                atts.mPropertyModifier = ghp.Value;
            GH_AreaSupport gh = null;
            if (DA.GetData(5, ref gh))
                atts.mAreaSpring = gh.Value;
            DA.SetData(0, new GH_SAPAreaAtts(atts));
        }
        public override bool Write(GH_IO.Serialization.GH_IWriter writer)
        {
            return (base.Write(writer));
        }
        public override Guid ComponentGuid
        {
            // Saved definitions locate this component by this GUID, so it must stay unchanged.
            get { return new Guid("844efdf7-6e09-4023-9e34-7b0111bc7ea4"); }
        }
        protected override System.Drawing.Bitmap Icon => valroLix.mBeamAtt;
    }
    /// <summary>
    /// Hidden predecessor with five inputs: index 1 is the node ID, 2 the area ID, 3 the tolerance
    /// and 4 the area spring.
    /// </summary>
    public class ggSlabAtts_OBSOLETE : valroLixCompStructureAttributes
    {
        public ggSlabAtts_OBSOLETE()
          : base(valroLix.mPref + "SlabAtts", "ggSA", "Create Slab Attributes")
        {
        }
        public override GH_Exposure Exposure => GH_Exposure.obscure;
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddTextParameter("Name", "N", "Name of " + ggCreateFrame.mLabel, GH_ParamAccess.item, "");
            pManager.AddIntegerParameter("Low Node ID", "NID", "Generated node id lowest number", GH_ParamAccess.item, 1);
            pManager.AddIntegerParameter("Low Area ID", "AID", "Generated area id lowest number", GH_ParamAccess.item, 1);
            pManager.AddNumberParameter("Coincident Node Tol", "T", "Generated nodes coincidence tolerance for existing, negative to force creation, zero rhino plugin default", GH_ParamAccess.item, 0);
            pManager.AddGenericParameter("Area Spring", "S", "Assign an Area Spring Definition to the Slab Element", GH_ParamAccess.item);
            pManager[0].Optional = true;
            pManager[1].Optional = true;
            pManager[2].Optional = true;
            pManager[3].Optional = true;
            pManager[4].Optional = true;
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Slab Atts", "A", "Attributes of Etabs Slab Element", GH_ParamAccess.item);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            string name = "";
            DA.GetData(0, ref name);
            int iNodeID = 1;
            int iGroupID = 1;
            bool bAuto = false;
            DA.GetData(1, ref iNodeID);
            DA.GetData(2, ref iGroupID);
            double dTol = 0;
            DA.GetData(3, ref dTol);
            double dSmult = GGRhino.GGRhino.mScaleFromCAD;
            StructElem.StructFiniteElemAtts atts = new StructElem.StructFiniteElemAtts(iGroupID, name, 1, Color.Empty, bAuto, iNodeID, null, null, dTol * dSmult, 0);
            // No property modifier can be set here; only the area spring is added after
            // construction.
            GH_AreaSupport gh = null;
            if (DA.GetData(4, ref gh))
                atts.mAreaSpring = gh.Value;
            DA.SetData(0, new GH_SAPAreaAtts(atts));
        }
        public override bool Write(GH_IO.Serialization.GH_IWriter writer)
        {
            return (base.Write(writer));
        }
        public override Guid ComponentGuid
        {
            get { return new Guid("{F3CC2C97-4EC8-4CEE-B2AF-4B95F7BEF447}"); }
        }
        protected override System.Drawing.Bitmap Icon => valroLix.mBeamAtt;
    }
}
