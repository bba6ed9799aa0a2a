/*
 * Builds Grasshopper components that turn input values into structural point data: a point mass, a
 * support link, and spring support properties in a current form and a hidden obsolete form. Each
 * SolveInstance reads inputs by index in the order RegisterInputParams added them, so the
 * registration order and the GetData indices must change together. The support-link output is
 * meant for the spring-property component's link list input, which unwraps each link's Value into
 * the property. Both spring-property components record each allocated property's ID in mExistData
 * and pass every recorded ID to valroLixUtil.releasePointSpringProperty when Grasshopper clears
 * the component's data.
 */
using Grasshopper.Kernel;

using ZenviNia.Structure;
using System;
using System.Drawing;

using ZenviNia.Structure.Props;
using ZenviNia.Structure.SAP;
using System.Collections.Generic;
using System.Linq;


namespace ZenviNia.GH.Structure
{
    /// <summary>
    /// Wraps a SAPPointMass in GH_PointMass. Only M1 is required, so the mass is built from it, and
    /// each other value overrides what the constructor set only when that value is supplied.
    /// </summary>
    public class fensaNoPointMass : valroLixCompStructureAttributePoint
    {
        public fensaNoPointMass() : base(valroLix.mPref + "CreatePointMass", "ggPointMass", "Create Point Mass Data") { }
        public override GH_Exposure Exposure => GH_Exposure.tertiary;
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddNumberParameter("Mass1", "M1", "Mass in direction 1, units of mass consistent with model", GH_ParamAccess.item);
            pManager.AddNumberParameter("Mass2", "M2", "Mass in direction 2, units of mass consistent with model, will default to direction 1", GH_ParamAccess.item);
            pManager.AddNumberParameter("Mass3", "M3", "Mass in direction 2, units of mass consistent with model, will default to direction 1", GH_ParamAccess.item);
            pManager.AddNumberParameter("Inertia1", "I1", "Interial Mass in direction 1, units of mass consistent with model", GH_ParamAccess.item);
            pManager.AddNumberParameter("Inertia2", "I2", "Interial Mass in direction 2, units of mass consistent with model", GH_ParamAccess.item);
            pManager.AddNumberParameter("Inertia3", "I3", "Interial Mass in direction 3, units of mass consistent with model", GH_ParamAccess.item);
            pManager.AddBooleanParameter("Local", "L", "Local axis if true, global if false", GH_ParamAccess.item, false);

            // Inputs 1 to 5 are optional, input 0 stays required, and input 6 has a registered
            // default of false, so an unconnected Local still yields a value.
            pManager[1].Optional = pManager[2].Optional = pManager[3].Optional = pManager[4].Optional = pManager[5].Optional = true;
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Mass", "M", "Structural Mass", GH_ParamAccess.item);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            double mt1 = 0, mt2 = 0, mt3 = 0, mr1 = 0, mr2 = 0, mr3 = 0;
            bool local = false;
            // If M1 is missing or cannot be read as a number, GetData returns false and the
            // component outputs nothing for this iteration.
            if (DA.GetData(0, ref mt1))
            {
                SAPPointMass m = new SAPPointMass(mt1);
                // Each optional value is applied only when GetData succeeds. For an absent input
                // the property keeps whatever the SAPPointMass constructor assigned.
                if (DA.GetData(1, ref mt2))
                    m.MassTranslation2 = mt2;
                if (DA.GetData(2, ref mt3))
                    m.MassTranslation3 = mt3;
                if (DA.GetData(3, ref mr1))
                    m.MassMomentInertia1 = mr1;
                if (DA.GetData(4, ref mr2))
                    m.MassMomentInertia2 = mr2;
                if (DA.GetData(5, ref mr3))
                    m.MassMomentInertia3 = mr3;
                if (DA.GetData(6, ref local))
                    m.LocalCoordinates = local;
                // The mass is wrapped in GH_PointMass so it can travel through the generic output
                // parameter.
                DA.SetData(0, new GH_PointMass(m));
            }
        }
        /// <summary>
        /// Grasshopper uses this GUID to find the component in saved definitions, so changing it
        /// would stop existing files from resolving to this class.
        /// </summary>
        public override Guid ComponentGuid => new Guid("{D3E3E75F-6A98-4D2D-AB07-2222B492C671}");
        protected override Bitmap Icon => valroLix.mAddBeam;
    }
  
    /// <summary>
    /// Produces a SAPNodeSupportLink that refers to a link section by name, together with an axis,
    /// a sign and an axis-2 angle in degrees. It is meant for the spring-property component's link
    /// input.
    /// </summary>
    public class ggNodeSupportLink : valroLixCompStructureAttributePoint
    {
        public ggNodeSupportLink() : base(valroLix.mPref + "PointSupportLink", "ggPSL", "Create Point Support Spring by Link, units consistent with ETABS application") { }
        public override GH_Exposure Exposure => GH_Exposure.tertiary;
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Link Prop", "L", "Single Joint Links at Support", GH_ParamAccess.item);
            string[] enumNames = System.Enum.GetNames(typeof(AXIS));
            // Defaults to the Y axis. The input lists the enum names, and the integer is cast
            // straight to AXIS.
            pManager.AddIntegerParameter("Axial Direction", "A", "Link Direction " + valroLixBasic.summarizeEnum(enumNames), GH_ParamAccess.item, (int)AXIS.Y);
            // Hands the AXIS names to valroLixBasic.setIntParameterWithEnum for input 1, so this
            // index must keep matching the integer parameter registered just above.
            valroLixBasic.setIntParameterWithEnum(pManager[1] as Grasshopper.Kernel.Parameters.Param_Integer, enumNames);
            pManager.AddBooleanParameter("Negative Dirc", "N", "If True Direction will be Negative, else positive", GH_ParamAccess.item, false);
            pManager.AddNumberParameter("Axis 2 Angle", "A", "Axis 2 Angle in Degress", GH_ParamAccess.item, 0);
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Support Link", "L", "Support Link to be assign to a spring Support", GH_ParamAccess.item);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            GH_StructPropSec ghsx = null;
            if (DA.GetData(0, ref ghsx))
            {
                // Any section that is not a SAPSectLink produces no output, and no warning is
                // raised.
                if (ghsx.Value is SAPSectLink l)
                {
                    AXIS a = AXIS.Y;
                    int ini = 0;
                    if (DA.GetData(1, ref ini))
                    {
                        try { a = (AXIS)ini; }
                        catch (Exception) { }
                    }
                    bool neg = false;
                    DA.GetData(2, ref neg);
                    double angle = 0; DA.GetData(3, ref angle);
                    // Only the link's Name is stored, not the section object, so the support link
                    // refers to the section by name.
                    GH_NodeSupportLink gh = new GH_NodeSupportLink(new SAPNodeSupportLink(l.Name, a, neg, angle));
                    DA.SetData(0, gh);
                }
            }
        }
        public override bool IsBakeCapable => false;
        public override Guid ComponentGuid => new Guid("{0D7C1DBD-B520-43F6-A117-C8481E3F5D9B}");
        protected override Bitmap Icon => valroLix.mNodeSupport;
    }
    /// <summary>
    /// Allocates a SAPPointSpringProp from a name, six stiffnesses and optional support links. The
    /// component holds that allocation until ClearData releases it.
    /// </summary>
    public class ggNodeSpringSupport : valroLixCompStructureAttributePoint
    {
        public ggNodeSpringSupport() : base(valroLix.mPref + "PointSpringProp", "ggPS", "Create Point Spring Property, units consistent with ETABS application") { }
        public override GH_Exposure Exposure => GH_Exposure.tertiary;
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddTextParameter("Name", "N", "Support Name", GH_ParamAccess.item);
            pManager.AddNumberParameter("Stiffness X", "X", "Stiffness X Direction", GH_ParamAccess.item, 0);
            pManager.AddNumberParameter("Stiffness Y", "Y", "Stiffness Y Direction", GH_ParamAccess.item, 0);
            pManager.AddNumberParameter("Stiffness Z", "Z", "Stiffness Z Direction", GH_ParamAccess.item, 0);
            pManager.AddNumberParameter("Stiffness XX", "XX", "Stiffness XX Direction", GH_ParamAccess.item, 0);
            pManager.AddNumberParameter("Stiffness YY", "YY", "Stiffness YY Direction", GH_ParamAccess.item, 0);
            pManager.AddNumberParameter("Stiffness ZZ", "ZZ", "Stiffness ZZ Direction", GH_ParamAccess.item, 0);
            pManager.AddGenericParameter("Prop Joint Links", "L", "Single Joint Links at Support", GH_ParamAccess.list);
            // Flatten mapping collapses an incoming data tree into one branch, so links from every
            // branch reach the single GetDataList call as one list.
            pManager[7].DataMapping = GH_DataMapping.Flatten;
            pManager[1].Optional = pManager[2].Optional = pManager[3].Optional = pManager[4].Optional = pManager[5].Optional = pManager[6].Optional = true;
            pManager[7].Optional = true;
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Pt Spring Prop", "S", "Point Support Spring", GH_ParamAccess.item);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            string name = "";
            if (DA.GetData(0, ref name))
            {
                // Unconnected stiffness inputs fall back to their registered default of 0. For
                // example, wiring only X = 1000 gives a spring that is stiff in X alone.
                double x = 0, y = 0, z = 0, rx = 0, ry = 0, rz = 0;
                DA.GetData(1, ref x);
                DA.GetData(2, ref y);
                DA.GetData(3, ref z);
                DA.GetData(4, ref rx);
                DA.GetData(5, ref ry);
                DA.GetData(6, ref rz);
                List<GH_NodeSupportLink> links = new List<GH_NodeSupportLink>();
                List<SAPNodeSupportLink> propLinks = new List<SAPNodeSupportLink>();
                // When no links arrive, propLinks stays the empty list created above, never null,
                // so allocatePointSpringProp always receives a list.
                if (DA.GetDataList(7, links))
                    propLinks = new List<SAPNodeSupportLink>(links.Select(lk => lk.Value));

                // Each solve iteration allocates a new property, and its ID goes into mExistData
                // so ClearData can release it later.
                SAPPointSpringProp v = valroLixUtil.allocatePointSpringProp(1, name, x, y, z, rx, ry, rz, propLinks);
                mExistData.Add(v.ID);
                GH_NodeSpringSupport ghSupport = new GH_NodeSpringSupport(v);
                DA.SetData(0, ghSupport);
            }
        }
        /// <summary>
        /// Grasshopper calls ClearData before a new solution, so every property allocated in the
        /// previous run is released here before SolveInstance allocates fresh ones. The base clear
        /// runs only after all IDs are released and the list is emptied.
        /// </summary>
        public override void ClearData()
        {
            for (int i = 0; i < mExistData.Count; i++)
                valroLixUtil.releasePointSpringProperty(mExistData[i]);
            mExistData.Clear();
            base.ClearData();
        }
        public override bool IsBakeCapable => false;
        public override Guid ComponentGuid => new Guid("{EC54E01F-23D8-4318-8548-616E700F6047}");
        protected override Bitmap Icon => valroLix.mNodeSupport;
    }

    /// <summary>
    /// Hidden from the toolbar by GH_Exposure.hidden. It builds the same kind of spring property as
    /// ggNodeSpringSupport, but it has no link input, passes an empty link list, and derives from
    /// valroLixCompStructureAttributes rather than the point-attribute base.
    /// </summary>
    public class ggNodeSupportSS_OBSOLETE : valroLixCompStructureAttributes
    {
        public ggNodeSupportSS_OBSOLETE() : base(valroLix.mPref + "PointSupport", "ggPS", "Create Point Support Spring, units consistent with ETABS application") { }
        public override GH_Exposure Exposure => GH_Exposure.hidden;
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddTextParameter("Name", "N", "Support Name", GH_ParamAccess.item);
            pManager.AddNumberParameter("Support X", "X", "Support X Direction", GH_ParamAccess.item, 0);
            pManager.AddNumberParameter("Support Y", "Y", "Support Y Direction", GH_ParamAccess.item, 0);
            pManager.AddNumberParameter("Support Z", "Z", "Support Z Direction", GH_ParamAccess.item, 0);
            pManager.AddNumberParameter("Support XX", "XX", "Support XX Direction", GH_ParamAccess.item, 0);
            pManager.AddNumberParameter("Support YY", "YY", "Support YY Direction", GH_ParamAccess.item, 0);
            pManager.AddNumberParameter("Support ZZ", "ZZ", "Support ZZ Direction", GH_ParamAccess.item, 0);
            pManager[1].Optional = pManager[2].Optional = pManager[3].Optional = pManager[4].Optional = pManager[5].Optional = pManager[6].Optional = true;
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Support", "S", "Point Support Spring", GH_ParamAccess.item);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            string name = "";
            if (DA.GetData(0, ref name))
            {
                double x = 0, y = 0, z = 0, rx = 0, ry = 0, rz = 0;
                DA.GetData(1, ref x);
                DA.GetData(2, ref y);
                DA.GetData(3, ref z);
                DA.GetData(4, ref rx);
                DA.GetData(5, ref ry);
                DA.GetData(6, ref rz);
                SAPPointSpringProp v = valroLixUtil.allocatePointSpringProp(1, name, x, y, z, rx, ry, rz, new List<SAPNodeSupportLink>());
                mExistData.Add(v.ID);
                GH_NodeSpringSupport GH_NS = new GH_NodeSpringSupport(v);
                DA.SetData(0, GH_NS);
            }
        }
        /// <summary>
        /// Follows the same release order as ggNodeSpringSupport: each recorded ID is released, the
        /// list is cleared, then the base clear runs.
        /// </summary>
        public override void ClearData()
        {
            for (int i = 0; i < mExistData.Count; i++)
                valroLixUtil.releasePointSpringProperty(mExistData[i]);
            mExistData.Clear();
            base.ClearData();
        }
        public override bool IsBakeCapable => false;
        public override Guid ComponentGuid => new Guid("{2CB9980B-72A4-45FE-B5DF-2A15B0DE3DD6}");
        protected override Bitmap Icon => valroLix.mNodeSupport;
    }
}
