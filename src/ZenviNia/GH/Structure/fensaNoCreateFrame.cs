/*
 * Two Grasshopper components for structural frame elements. The first is hidden. It reads a
 * section property id, two ends, an optional orientation, an angle and optional attributes. It
 * passes them to valroLixUtil.allocateBeam and outputs the result as a GH_Beam. Each valid
 * element's ID goes into mExistData, and ClearData releases those IDs before the next solve. The
 * second component gathers releases, offsets, limits, bracing, hinges and id seeds into a
 * StructElem.StructCurveElemAtts. It outputs this wrapped in GH_BeamAtts, which is the type the
 * first component reads from its input 5.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Grasshopper.Kernel;
using ZenviNia.Structure;
using Rhino.Geometry;
using Grasshopper.Kernel.Types;
using ZenviNia.Structure.Elements;

using ZenviNia.GGRhino;

namespace ZenviNia.GH.Structure
{
    /// <summary>
    /// Each successful solve allocates one element through valroLixUtil and remembers its ID, so
    /// that a later ClearData can release it.
    /// </summary>
    public class fensaNoCreateFrameSS_OBSOLETE : valroLixCompStructureElement
    {
        public fensaNoCreateFrameSS_OBSOLETE()
       : base(valroLix.mPref + "CreateFrame", "ggFrame", "Create Structural Frame, Cable or Link")
        { }

        public override GH_Exposure Exposure
        {
            get { return GH_Exposure.hidden; }
        }
        /// <summary>
        /// Every recorded ID is released before the list is emptied; clearing first would lose the
        /// IDs, and the elements would never be released.
        /// </summary>
        public override void ClearData()
        {
            for (int i = 0; i < mExistData.Count; i++)
                valroLixUtil.releaseElement(mExistData[i]);
            mExistData.Clear();
            base.ClearData();
        }
        /// <summary>
        /// Inputs by index are 0 property id, 1 first end or centreline curve, 2 second end, 3
        /// orientation, 4 angle and 5 attributes; inputs 2 to 5 are optional.
        /// </summary>
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddIntegerParameter("Prop", "P", "Model id of Section Property", GH_ParamAccess.item);
            pManager.AddGenericParameter("Node/CL", "NCL", "First Node or Curve CL", GH_ParamAccess.item);
            pManager.AddGenericParameter("Node 2", "N2", "Second Node", GH_ParamAccess.item);
            pManager.AddGenericParameter("Orientation", "O", "Orientation Vector or Surface Normal", GH_ParamAccess.item);
            pManager[2].Optional = pManager[3].Optional = true;
            pManager.AddNumberParameter("Angle", "A", "Section profile orientation Angle (Degrees)", GH_ParamAccess.item, 0);
            pManager.AddGenericParameter("Frame Atts", "A", "Attributes of Frame", GH_ParamAccess.item);
            pManager[4].Optional = pManager[5].Optional = true;
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGeometryParameter("Frame", "F", "Structural Frame, Cable or Link", GH_ParamAccess.item);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            // The node ids start at distinct negative values and points start Unset. Only the
            // matching input replaces them, and allocateBeam receives whichever form was not
            // filled unchanged.
            double angle = 0;
            IGH_Goo n1Goo = null, n2Goo = null, orientGoo = null;
            Point3d p1 = Point3d.Unset, p2 = Point3d.Unset, pOrient = Point3d.Unset;
            int nodeId1 = -1, nodeId2 = -2, nodeIDOrient = -3;
            Curve curve = null;
            int propId = 0;
            // A missing property id or first end ends the solve with no output.
            if (!DA.GetData<int>(0, ref propId))
                return;
            if (!DA.GetData<IGH_Goo>(1, ref n1Goo))
                return;
            // Curve conversion is tried first, so any input that converts to a curve becomes the
            // centreline and input 2 is never read. Otherwise a GH_Integer gives a node id, a
            // GH_Node gives its StructNode ID, and a point gives p1; anything else ends the solve.
            if (!GH_Convert.ToCurve(n1Goo, ref curve, GH_Conversion.Both))
            {
                Point3d p = new Point3d();
                if (n1Goo is GH_Integer)
                    nodeId1 = (n1Goo as GH_Integer).Value;
                else if (n1Goo is GH_Node)
                    nodeId1 = ((n1Goo as GH_Node).Value as StructNode).ID;
                else if (!GH_Convert.ToPoint3d(n1Goo, ref p, GH_Conversion.Both))
                    return;
                else
                    p1 = p;
            }
            // cogA stays at the origin if either end cannot be resolved to a valid point.
            Point3d cogA = new Point3d();
            if (curve == null)
            {
                // Without a curve, the second end is required and is decoded like the first.
                if (!DA.GetData<IGH_Goo>(2, ref n2Goo))
                    return;
                Point3d p = new Point3d();
                if (n2Goo is GH_Integer)
                    nodeId2 = (n2Goo as GH_Integer).Value;
                else if (n2Goo is GH_Node)
                    nodeId2 = ((n2Goo as GH_Node).Value as StructNode).ID;
                else if (!GH_Convert.ToPoint3d(n2Goo, ref p, GH_Conversion.Both))
                    return;
                else
                    p2 = p;
                // cogA is the reference point used to derive the orientation point, the middle of
                // the two ends, a node ID standing for its node's point. For example, ends
                // (0,0,0) and (4,2,6) give (2,1,3).
                Point3d e1 = valroLixUtil.endPoint(nodeId1, p1), e2 = valroLixUtil.endPoint(nodeId2, p2);
                if (e1.IsValid && e2.IsValid)
                    cogA = new Point3d((e1.X + e2.X) / 2, (e1.Y + e2.Y) / 2, (e1.Z + e2.Z) / 2);
            }
            else
            {
                // The curve case takes the point at the middle of the parameter domain, which need
                // not be the middle of the length.
                Point3d pm = curve.PointAt(curve.Domain.Mid);
                cogA = new Point3d(pm.X, pm.Y, pm.Z);
            }
            // Orientation is optional; without it pOrient stays Unset and nodeIDOrient keeps its
            // default.
            if (DA.GetData<IGH_Goo>(3, ref orientGoo))
            {
                Brep b = null;
                Surface s = null;
                // A Brep is tried first, then a Surface turned into a Brep. Either way, the normal
                // at the point nearest cogA sets pOrient. For example, cogA (2,1,3) with normal
                // (0,0,1) and mScaleToCAD of 1 gives (2,1,4).
                if (!GH_Convert.ToBrep(orientGoo, ref b, GH_Conversion.Both))
                {
                    if (GH_Convert.ToSurface(orientGoo, ref s, GH_Conversion.Both))
                        b = s.ToBrep();
                }
                if (b != null)
                {
                    Point3d cp = new Point3d();
                    ComponentIndex ci = new ComponentIndex();
                    double u = 0, v = 0;
                    Vector3d normal = new Vector3d();
                    // RhinoCommon treats a maximumDistance of 0 as unlimited. On failure only a
                    // warning is added, pOrient stays Unset, and the solve continues.
                    if (b.ClosestPoint(cogA, out cp, out ci, out u, out v, 0.0, out normal))
                        pOrient = cogA + normal * GGRhino.GGRhino.mScaleToCAD;
                    else
                        AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, "Unable to detect orientation point!");
                }
                else
                {
                    // For non-surface input, a GH_Node gives a node id. A valid vector is unitized
                    // and scaled from cogA, while an invalid one leaves pOrient Unset. A point or
                    // integer comes next. When only the integer conversion succeeds, p stays at
                    // the origin and pOrient becomes the origin alongside the id. Anything
                    // unconvertible ends the solve.
                    GH_Node ghn = orientGoo as GH_Node;
                    Vector3d v = Vector3d.XAxis;
                    Point3d p = new Point3d(),
                        cog = new Point3d();
                    if (ghn != null)
                        nodeIDOrient = (ghn.Value as StructNode).ID;
                    else if (GH_Convert.ToVector3d(orientGoo, ref v, GH_Conversion.Both))
                    {
                        if (v.IsValid)
                        {
                            v.Unitize();
                            pOrient = cogA + v * GGRhino.GGRhino.mScaleToCAD;
                        }
                    }
                    else if (GH_Convert.ToPoint3d_Primary(orientGoo, ref p)
                        || GH_Convert.ToPoint3d_Secondary(orientGoo, ref p)
                        || GH_Convert.ToInt32(orientGoo, out nodeIDOrient, GH_Conversion.Both))
                        pOrient = p;
                    else
                        return;
                }
            }

            // The angle keeps 0 when input 4 is empty.
            DA.GetData<double>(4, ref angle);
            // Without input 5, a fresh GH_BeamAtts is used, and only supplied attributes get a new
            // mGlobalID from getGuid().
            GH_BeamAtts atts = new GH_BeamAtts();
            if (DA.GetData<GH_BeamAtts>(5, ref atts))
                atts.Value.mGlobalID = getGuid();
            bool flipped = false;
            // Both the node ids and the points are passed, and flipped is set through the ref
            // argument.
            IStructBeam obj = valroLixUtil.allocateBeam(atts.Value, propId, nodeId1, nodeId2, p1, p2, curve, nodeIDOrient, pOrient, angle, ref flipped);
            if (flipped)
                AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, "Frame " + obj.ID + " flipped as end point z is lower than start, check releases etc");
            // The output and the ID recording happen only for a valid wrapper, so ClearData
            // releases only elements that were output.
            GH_Beam ghobj = new GH_Beam(obj);
            if (ghobj.IsValid)
            {
                DA.SetData(0, ghobj);
                mExistData.Add(ghobj.Value.ID);
            }
        }

        /// <summary>
        /// Grasshopper finds saved components by this GUID, so changing it stops existing
        /// definitions from loading this component.
        /// </summary>
        public override Guid ComponentGuid
        {
            get { return new Guid("{A82DCEB6-3C72-4BB1-A6B9-4D6294D62777}"); }
        }
        protected override System.Drawing.Bitmap Icon
        {
            get
            {
                return valroLix.mAddBeam;
            }
        }
    }

    /// <summary>
    /// This component builds the attribute object consumed by input 5 of the frame component above.
    /// </summary>
    public class fensaNoFrameAtts : valroLixCompStructureAttributes
    {
        public fensaNoFrameAtts()
        : base(valroLix.mPref + ggCreateFrame.mLabel + "Atts", "ggFA", "Create " + ggCreateFrame.mLabel + " Attributes")
        { }

        public override GH_Exposure Exposure
        {
            get { return GH_Exposure.quarternary; }
        }
        /// <summary>
        /// Inputs by index are 0 and 1 releases, 2 end offsets, 3 and 4 offset vectors, 5 stiffness
        /// flag, 6 automesh, 7 modifier, 8 design procedure, 9 and 10 limits, 11 spring, 12 bracing
        /// list, 13 hinge list, 14 load unit, 15 and 16 id seeds, 17 tolerance and 18 stations.
        /// </summary>
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            // Each release parameter gets a persistent default GH_ElemRelease, so an unconnected
            // release input still supplies a value.
            ggParamBeamRelease PAEnd = new ggParamBeamRelease();
            PAEnd.SetPersistentData(new GH_ElemRelease());
            ggParamBeamRelease PBEnd = new ggParamBeamRelease();
            PBEnd.SetPersistentData(new GH_ElemRelease());
            pManager.AddParameter(PAEnd, "Release A", "RA", valroLix.mLabelBeam + " End Release end A", GH_ParamAccess.item);
            pManager.AddParameter(PBEnd, "Release B", "RB", valroLix.mLabelBeam + " End Release end B", GH_ParamAccess.item);
            pManager.AddGenericParameter("EndOffset", "E", "End Length offsets", GH_ParamAccess.item);
            pManager.AddVectorParameter("Offset A", "OA", valroLix.mLabelBeam + " offset end A", GH_ParamAccess.item);
            pManager.AddVectorParameter("Offset B", "OB", valroLix.mLabelBeam + " offset end B", GH_ParamAccess.item);
            pManager.AddBooleanParameter("Transform Frame Stiff", "S", "Transform Frame Stiffness with Insertion Point and Offsets", GH_ParamAccess.item, false);
            pManager.AddGenericParameter("AutoMesh", "M", "AutoMesh attributes. XXXX Not Enabled in ETABS", GH_ParamAccess.item);
            pManager.AddGenericParameter("Property Modifier", "M", "Optional Element override Property Modifier", GH_ParamAccess.item);
            string[] names = Enum.GetNames(typeof(ZenviNia.Structure.SAP.SAPElem.DESIGNPROCEDURE));
            pManager.AddIntegerParameter("Design Procedure", "D", "Overwrite the Design Procedure for the Element", GH_ParamAccess.item, 0);
            // The index 8 must stay equal to the registration position of Design Procedure, just
            // as index 14 must match Load Units.
            valroLixBasic.setIntParameterWithEnum(pManager[8] as Grasshopper.Kernel.Parameters.Param_Integer, names);

            pManager.AddNumberParameter("Compression", "C", "Compression Limit", GH_ParamAccess.item);
            pManager.AddNumberParameter("Tension", "T", "Tension Limit", GH_ParamAccess.item);

            pManager.AddGenericParameter("Line Spring Prop", "S", "Assign Line Spring Prop to Frame Element", GH_ParamAccess.item);
            pManager.AddGenericParameter("Lateral Bracing", "B", "Lateral Bracing", GH_ParamAccess.list);
            pManager.AddGenericParameter("Hinge Assignments", "H", "Frame Element Hinge Assignments", GH_ParamAccess.list);
            // Newtons are the default unit, and lbf is used when isActiveRhinoImperial() returns
            // true.
            ZenviNia.Units.Force forceUnitDefault = ZenviNia.Units.Force.N;
            if (isActiveRhinoImperial())
                forceUnitDefault = ZenviNia.Units.Force.lbf;
            names = Enum.GetNames(typeof(ZenviNia.Units.Force));
            pManager.AddIntegerParameter("Load Units", "U", "Load Unit" + valroLixBasic.summarizeEnum(names), GH_ParamAccess.item, (int)forceUnitDefault);
            valroLixBasic.setIntParameterWithEnum(pManager[14] as Grasshopper.Kernel.Parameters.Param_Integer, names);

            pManager.AddIntegerParameter("Low Node ID", "NID", "Generated node id lowest number", GH_ParamAccess.item, 1);
            pManager.AddIntegerParameter("Low Frame ID", "FID", "Generated frame id lowest number", GH_ParamAccess.item, 1);
            pManager.AddNumberParameter("Detect Tol", "T", "Generated nodes coincidence tolerance for existing, negative to force creation, zero rhino plugin default", GH_ParamAccess.item, 0);
            pManager.AddGenericParameter("Stations", "S", "Frame Stations", GH_ParamAccess.item);
            // Inputs 5, 14, 15 and 16 are the only ones left required; each has a default value.
            pManager[0].Optional = pManager[1].Optional = pManager[2].Optional = pManager[3].Optional = pManager[4].Optional
                = pManager[6].Optional = pManager[7].Optional = pManager[8].Optional = pManager[9].Optional = pManager[10].Optional
                = pManager[11].Optional = pManager[12].Optional = pManager[13].Optional = pManager[17].Optional
                = pManager[18].Optional = true;
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter(ggCreateFrame.mLabel + " Atts", "A", "Attributes of " + ggCreateFrame.mLabel + " Element Part", GH_ParamAccess.item);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            // The label, colour and activeSteelDesign are never read from inputs, so the
            // attributes always carry these fixed values.
            string label = "";
            GH_Colour colour = new GH_Colour(System.Drawing.Color.Empty);
            bool structD = false;
            GH_ElemRelease releaseEndA = new GH_ElemRelease();
            GH_ElemRelease releaseEndB = new GH_ElemRelease();
            DA.GetData<GH_ElemRelease>(0, ref releaseEndA);
            DA.GetData<GH_ElemRelease>(1, ref releaseEndB);
            Vector3d deltaEndA = new Vector3d();
            Vector3d deltaEndB = new Vector3d();

            DA.GetData<Vector3d>(3, ref deltaEndA);
            DA.GetData<Vector3d>(4, ref deltaEndB);
            int nodeInitId = 1, elemInitId = 1;
            bool activeSteelDesign = false;
            DA.GetData<int>(15, ref nodeInitId);
            DA.GetData<int>(16, ref elemInitId);
            double tol = 0;
            DA.GetData(17, ref tol);
            // Offsets and tolerance are multiplied by mScaleFromCAD before they are stored. For
            // example, an offset of (0,0,500) with a scale of 0.001 becomes (0,0,0.5). The
            // releases, offsets, ids and tolerance must be read before this constructor, which
            // takes them.
            double scale = GGRhino.GGRhino.mScaleFromCAD;
            double limCompress = double.NaN, limTension = double.NaN;
            double forceFactor = 1;
            StructElem.StructCurveElemAtts dotString = new StructElem.StructCurveElemAtts(elemInitId, label, colour.Value, activeSteelDesign, nodeInitId, releaseEndA.Value, releaseEndB.Value, deltaEndA * scale, deltaEndB * scale, tol * scale);
            GH_AutoMesh gham = null;
            GH_LineSupport ghSpring = null;
            ZenviNia.Units.Force forceUnit = ZenviNia.Units.Force.N;
            int forceUnitI = 0;
            // For N, forceFactor stays 1; any other unit takes its factor from getForceUnitFactor.
            // The unit is read before the limits because they depend on forceFactor.
            if (DA.GetData<int>(14, ref forceUnitI))
            {
                try
                {
                    forceUnit = (ZenviNia.Units.Force)forceUnitI;
                }
                catch (Exception)
                { }
                if (forceUnit != ZenviNia.Units.Force.N)
                    forceFactor = ZenviNia.Units.getForceUnitFactor(forceUnit);
            }
            // Each optional input below changes dotString only when data arrives, so unconnected
            // inputs leave the constructor's values.
            if (DA.GetData<bool>(5, ref structD))
                dotString.mTransformFrameStiff = structD;
            if (DA.GetData<GH_AutoMesh>(6, ref gham))
                dotString.mAutoMesh = gham.Value;
            GH_PropSecMod fpmob = new GH_PropSecMod();
            if (DA.GetData<GH_PropSecMod>(7, ref fpmob))
                dotString.mPropertyModifier = fpmob.Value;
            int dpI = 0;
            ZenviNia.Structure.SAP.SAPElem.DESIGNPROCEDURE dp = ZenviNia.Structure.SAP.SAPElem.DESIGNPROCEDURE.Default;
            // A C# cast from int to an enum performs no range check, so any integer is stored as
            // the design procedure.
            if (DA.GetData<int>(8, ref dpI))
            {
                try
                {
                    dp = (ZenviNia.Structure.SAP.SAPElem.DESIGNPROCEDURE)dpI;
                    dotString.mDesignProcedure = dp;
                }
                catch (Exception)
                { }
            }
            // Limits are divided by forceFactor, so with N the values pass through unchanged. An
            // empty input leaves the property as the constructor set it.
            if (DA.GetData<double>(9, ref limCompress))
                dotString.CompressionLimit = limCompress / forceFactor;
            if (DA.GetData<double>(10, ref limTension))
                dotString.TensionLimit = limTension / forceFactor;
            if (DA.GetData<GH_LineSupport>(11, ref ghSpring))
                dotString.mLineSpring = ghSpring.Value;
            List<GH_LateralBracing> lstBracing = new List<GH_LateralBracing>();
            // Bracing is appended to the existing mBracing list, while hinge assignments replace
            // the list only when at least one arrives.
            if (DA.GetDataList<GH_LateralBracing>(12, lstBracing))
                dotString.mBracing.AddRange(lstBracing.Select(x => x.Value));
            List<GH_HingeAssign> lstHinge = new List<GH_HingeAssign>();
            if (DA.GetDataList<GH_HingeAssign>(13, lstHinge))
            {
                if (lstHinge.Count > 0)
                    dotString.mHingeAssignments = lstHinge.ConvertAll(x => x.Value);
            }
            GH_FrameEndLengthOffsets eloffsetGoo = null;
            // End length offsets and stations are stored as given, without the mScaleFromCAD
            // scaling applied to the offset vectors.
            if (DA.GetData<GH_FrameEndLengthOffsets>(2, ref eloffsetGoo))
                dotString.mEndOffsets = eloffsetGoo.Value;
            GH_FrameStations stationGoo = null;
            if (DA.GetData<GH_FrameStations>(18, ref stationGoo))
                dotString.mFrameStations = stationGoo.Value;
            DA.SetData(0, new GH_BeamAtts(dotString));
        }

        /// <summary>
        /// Writing adds nothing to the base serialization.
        /// </summary>
        public override bool Write(GH_IO.Serialization.GH_IWriter writer)
        {
            return base.Write(writer);
        }

        /// <summary>
        /// This GUID identifies the component in saved definitions, the same as for the frame
        /// component.
        /// </summary>
        public override Guid ComponentGuid
        {
            get { return new Guid("e613d608-c615-425d-a9eb-d1d8610f4edc"); }
        }
        protected override System.Drawing.Bitmap Icon
        {
            get
            {
                return valroLix.mBeamAtt;
            }
        }
    }
}
