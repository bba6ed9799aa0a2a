/*
 * Defines structural-model records for a Rhino plug-in. It covers planar areas drawn into a Rhino
 * document, tied interfaces and support records read from tokenized definition fields, node
 * constraints, and a steel design setup that drives the ETABS API. Areas resolve their corner
 * nodes, thickness and material through the model registry of a StructureModel. They keep geometry
 * in model coordinates and apply GGRhino.mXformToCAD only just before handing geometry out.
 * DesignBeams configures an ETABS model in a fixed order before starting the design, then sorts
 * the results into lists the caller supplies. The field parsers check the first field for the
 * record kind and return null when it does not match.
 */
using ZenviNia;
using ZenviNia.Structure;
using System;
using System.Collections.Generic;
using System.Linq;
using Rhino;
using System.Windows.Forms;
using System.Drawing;
using Rhino.DocObjects;
using Rhino.Collections;
using Rhino.Input;
using Rhino.Geometry;
using Rhino.Input.Custom;
using Rhino.UI;
using ZenviNia.Ifc;
using ZenviNia.GGRhino;
using ZenviNia.Structure.SAP;
using ZenviNia.Structure.Elements;
using ZenviNia.Structure.Props;
using ZenviNia.Structure.StructLists;
using ZenviNia.Structure.StructLoads;
using Newtonsoft.Json.Linq;

namespace ZenviNia.Structure
{
    /// <summary>
    /// Planar structural area; mNodeIDs follows the corner order of mPerimeter when the area is
    /// built from an outline.
    /// </summary>
    public class StructArea : StructMergeableGeometry, IStructArea
    {
        /// <summary>
        /// Outline in model coordinates, possibly closed with its last point repeating the first;
        /// when it is null, BuildFace yields nothing.
        /// </summary>
        public Polyline mPerimeter;
        internal string SectionName = "";
        internal int PropId;
        /// <summary>
        /// A positive value here takes priority over the 2D property thickness in AddExtrudedBrep;
        /// zero means the property is used.
        /// </summary>
        internal double Thickness = 0;
        internal List<int> mNodeIDs = new List<int>();
        internal double RotationAngle;
        internal Vector3d DirectionA;
        internal Vector3d DirectionB;
        internal POS Position = POS.CENT;
        internal int Kind;
        internal double Offset;
        internal IfcStructuralSurfaceMember SurfaceMember = null;
        /// <summary>
        /// Rebuilds the face on each read and moves it into document coordinates; the fallback
        /// outline curve from BuildFace is discarded, so a failed face simply gives null.
        /// </summary>
        public Brep Face
        {
            get
            {
                Curve curve = null;
                Brep b = BuildFace(ref curve);
                if (b == null)
                    return null;

                b.Transform(GGRhino.GGRhino.mXformToCAD);

                return b;
            }
        }

        public StructArea() { }

        internal double Angle
        {
            get { return RotationAngle; }
            set
            {
                RotationAngle = value;
            }
        }

        /// <summary>
        /// Copies only node ids, property id, section name and name; perimeter, thickness, rotation
        /// and ID keep their defaults.
        /// </summary>
        internal StructArea(StructArea a)
        {
            mNodeIDs.AddRange(a.mNodeIDs);
            PropId = a.PropId;
            SectionName = a.SectionName;
            Name = a.Name;
        }
        /// <summary>
        /// Thickness and the material name used as SectionName are taken from the registry's 2D
        /// property when the lookups return non-null; for id 12 the name becomes "Area 12".
        /// </summary>
        internal StructArea(int id, int iProp, int[] c, StructureModel m)
            : base(id)
        {
            PropId = iProp;
            SAPAreaProp sap = m.ModelRegistry.Props2D[iProp];
            if (sap != null)
            {
                Thickness = sap.mThickness;
                StructMaterial mmm = m.ModelRegistry.Materials[sap.mMaterialID];
                if (mmm != null)
                    SectionName = mmm.Name;
            }
            Name = "Area " + id.ToString();

            mNodeIDs.AddRange(c);
        }
        internal static StructArea Parse(string strDef, StructureModel sm, double scale)
        {
            return null;
        }

        internal bool HasNode(int iplane)
        {
            return false;
        }

        internal StructArea(IStructArea wall) : base(wall)
        {
        }

        /// <summary>
        /// Maps each distinct corner to a registry node: a closed square of 5 points (last equals
        /// first) gives count 4 and four node ids, and an open 4-point outline also gives four.
        /// </summary>
        internal StructArea(int id, int idd, Polyline c, StructureModel m)
            : base(id)
        {
            PropId = idd;
            if (c != null)
            {
                mPerimeter = new Polyline(c);
                int count = mPerimeter.Count - (mPerimeter.IsClosed ? 1 : 0);
                for (int i = 0; i < count; i++)
                    mNodeIDs.Add(m.ModelRegistry.FindNode(mPerimeter[i]).ID);
            }
        }
        /// <summary>
        /// Rebuilds from ID, PropId and the perimeter, so node ids are found again through
        /// FindNode; thickness, section name and rotation are not carried over.
        /// </summary>
        internal virtual StructArea Duplicate()
        {
            return new StructArea(ID, PropId, mPerimeter, ProjectContext);
        }
        internal static StructArea Parse(string str, StructureModel model)
        {
            return null;
        }
        public override string ToString()
        {
            return base.ToString();
        }
        /// <summary>
        /// Returns a face in model coordinates. The ref curve is set only when the outline is
        /// planar but CreatePlanarBreps returns null, so callers can draw the outline instead. When
        /// several breps come back, only the first is kept.
        /// </summary>
        internal virtual Brep BuildFace(ref Curve curve)
        {
            const double cTol = 0.0001;
            if (mPerimeter != null)
            {
                Polyline pline = new Polyline(mPerimeter);
                PolylineCurve curveAcad = new PolylineCurve(pline);
                if(curveAcad.TryGetPlane(out Plane acadPlane))
                {
                    Brep[] breps = Brep.CreatePlanarBreps(curveAcad, cTol);
                    if (breps == null)
                    {
                        curve = curveAcad;
                        return null;
                    }

                    return breps[0];
                }

                // The outline is not planar here: 5 points are treated as a closed quadrilateral
                // and 4 as a closed triangle, ignoring the repeated last point; any other count
                // yields null.
                if (pline.Count == 5)
                    return Brep.CreateFromCornerPoints(pline[0], pline[1], pline[2], pline[3], cTol);
                else if (pline.Count == 4)
                    return Brep.CreateFromCornerPoints(pline[0], pline[1], pline[2], cTol);
            }
            return null;
        }

        /// <summary>
        /// Removes the previous object, then adds the face, or else the fallback outline curve, and
        /// stores the new object id in Guid. The object is named after the area, carries ToString
        /// under the model's user-string key, and goes on the 3D layer. Prints a message and
        /// returns false when neither geometry exists.
        /// </summary>
        internal bool AddToDocument(RhinoDoc doc)
        {
            deleteObj(doc);
            Curve surface = null;
            Brep b = BuildFace(ref surface);
            ObjectAttributes oa = doc.CreateDefaultAttributes();
            oa.Name = StructureModel.mLayerName + " ID: " + ID.ToString();
            oa.SetUserString(StructureModel.mUserStringKey, ToString());
            oa.LayerIndex = ProjectContext.layers.m_3d.LayerIndex;
            if (b != null)
            {
                b.Transform(GGRhino.GGRhino.mXformToCAD);
                Guid = doc.Objects.AddBrep(b, oa);
                return true;
            }
            if (surface != null)
            {
                surface.Transform(GGRhino.GGRhino.mXformToCAD);
                Guid = doc.Objects.AddCurve(surface, oa);
                return true;
            }

            ggBasic.printMessage("area " + ID.ToString() + " geometry not valid for: " + ToString());

            return false;
        }

        /// <summary>
        /// Thickness comes from the area itself first; otherwise it comes from the 2D property with
        /// PropId when PropId is positive. With optDraw3DbyLayer set, that property also picks the
        /// layer. Returns false when there is no face or the thickness stays zero.
        /// </summary>
        internal virtual bool AddExtrudedBrep(RhinoDoc doc)
        {
            DeleteFromDoc();
            Curve surface = null;
            Brep b = BuildFace(ref surface);
            if (b == null)
                return false;
            double thick = 0;
            int index = ProjectContext.layers.m_3d.LayerIndex;
            if (Thickness > 0)
                thick = Thickness;
            else if (PropId > 0)
            {
                Struct2DProp wp = ProjectContext.ModelRegistry.Props2D.getByID(PropId);
                if (wp != null)
                {
                    if (StructureModel.DesignModel.optDraw3DbyLayer)
                        index = wp.get3DLayer();
                    thick = wp.mThickness;
                }
            }
            if (b != null && thick > 0)
            {
                ObjectAttributes oa = doc.CreateDefaultAttributes();
                oa.Name = StructureModel.mLayerName + " ID: " + ID.ToString();
                oa.SetUserString(StructureModel.mUserStringKey, ToString());
                oa.LayerIndex = index;
                // Extrudes along the unit normal at the middle of the face's parameter domain, so
                // the solid grows to the side the face normal points.
                Vector3d vect = b.Faces[0].NormalAt(b.Faces[0].Domain(0).Mid, b.Faces[0].Domain(1).Mid);
                vect.Unitize();
                // The tolerance is scaled by mScaleFromCAD because the face is still in model
                // coordinates; the transform to document coordinates is applied only afterwards.
                b = GGRhino.GGRhino.extrudeFace(b, thick * vect, true, doc.ModelAbsoluteTolerance * GGRhino.GGRhino.mScaleFromCAD);
                b.Transform(GGRhino.GGRhino.mXformToCAD);
                Guid = doc.Objects.AddBrep(b, oa);
                if (Guid == Guid.Empty)
                {
                    ggBasic.printMessage("cant draw area " + ID.ToString());
                    return false;
                }
                return true;
            }

            if (Guid == Guid.Empty)
                ggBasic.printMessage("cant draw area " + ID.ToString());
            return false;
        }
        /// <summary>
        /// Works on the active document, not a passed one, and reports success when no document is
        /// active.
        /// </summary>
        internal bool DeleteFromDoc()
        {
            RhinoDoc a = RhinoDoc.ActiveDoc;
            if (a == null)
                return true;
            return a.Objects.Delete(Guid, true);
        }
        /// <summary>
        /// Without a valid axis the angle is just rot. With one, the result of
        /// calcAngleBetweenVectors for the plane's Z axis, X axis and the unitized axis is taken as
        /// radians and converted to degrees, then rot is added. For example, π/2 with rot 10 gives
        /// 100. Returns true.
        /// </summary>
        internal bool SetRotation(Vector3d dirAxis, double rot)
        {
            RotationAngle = rot;
            if (dirAxis.IsValid)
            {
                Plane c = GetPlane();
                Vector3d b = dirAxis; b.Unitize();
                RotationAngle = ZenviNia.Geometry.BasicOpenNurbs.calcAngleBetweenVectors(c.ZAxis, c.XAxis, b) * 180 / Math.PI + rot;
            }
            return true;
        }
        /// <summary>
        /// Requires mPerimeter to be set; the plane is fitted with a 1e-06 tolerance.
        /// </summary>
        internal Plane GetPlane()
        {
            return PolylineGeometry.getPlaneFromPline(mPerimeter, 1e-06);
        }
        
        /// <summary>
        /// Base attributes extended with a span angle and a coefficient.
        /// </summary>
        public class StructAreaAtts : StructObj.StructAtts
        {
            internal double SpanAngle, Coefficient;
            public StructAreaAtts()
                : base() { }
            public StructAreaAtts(int lowID, string name, int group, Color col, bool dummy, double spanAng, double coeff)
                : base(lowID, name, group, col, dummy)
            {
                SpanAngle = spanAng;
                Coefficient = coeff;
            }
        }

        public enum POS { CENT, ABOV, BELO };
        public enum TYPE { PLATE, WALL, SHELL };
    }
}
/// <summary>
/// Tie between two named members, built from a TIED_INTERFACE definition.
/// </summary>
internal class TiedInterface : StructObj
{
    internal TiedIntefaceType InterfaceType;
    internal string SecondName;
    internal string FirstName;
    internal double Tolerance = 0.01;
    internal int TypeIndex;
    public TiedInterface() { }
    internal TiedInterface(TiedIntefaceType a, string tr, string br, double tol, int bot)
    {
        InterfaceType = a;
        FirstName = tr;
        SecondName = br;
        Tolerance = tol;
        TypeIndex = bot;
    }
    /// <summary>
    /// Yields null when getFields yields null.
    /// </summary>
    internal static TiedInterface Parse(string str)
    {
        List<string> vals = getFields(str)?.ToList();
        return FromFields(vals);
    }
    /// <summary>
    /// Expected fields: kind, type as an exact enum name, first name, second name, tolerance parsed
    /// with ggBasic.mProvider, and an integer type index. For example: TIED_INTERFACE, NODE, A, B,
    /// 0.01, 2. Only the kind is compared ignoring case. A malformed number or an unknown type
    /// makes the parse calls throw.
    /// </summary>
    internal static TiedInterface FromFields(List<string> vals)
    {
        if (vals == null)
            return null;
        if (string.Compare(DefinitionTokenizer.UCfirst(vals[0]), "TIED_INTERFACE", true) == 0)
        {
            return new TiedInterface((TiedIntefaceType)Enum.Parse(typeof(TiedIntefaceType), vals[1]), vals[2], vals[3], double.Parse(vals[4], ggBasic.mProvider), int.Parse(vals[5]));
        }
        return null;
    }
    internal enum TiedIntefaceType { NODE, ELEMENT };
}
namespace ZenviNia.Structure
{
    public class StructConstraint : StructObj
    {
        internal int ConstraintId = 0;
        /// <summary>
        /// New constraints start with the first three restraint flags true and the last three
        /// false.
        /// </summary>
        internal StructNodeRestraint Restraint = new StructNodeRestraint(true, true, true, false, false, false);

        public StructConstraint() : base()
        {
        }

        protected StructConstraint(string name) : base(0, name) { }
    }

    /// <summary>
    /// Steel design setup whose list and combination ids are resolved through
    /// ProjectContext.ModelRegistry only when DesignBeams runs.
    /// </summary>
    public class StructDesign : StructObj
    {
        internal string DesignCodeName = adjust(DesignCode.AISCvASD01);
        internal List<int> ListIds = new List<int>(), StrengthComboIds = new List<int>(), DeflectionComboIds = new List<int>();
        internal List<Objectives> Objectives = new List<Objectives>();
        internal StructDesign(DesignCode dc, List<StructList> l) : base()
        {
            DesignCodeName = adjust(dc);
            ListIds = l.ConvertAll(x => x.ID);
        }
        /// <summary>
        /// Turns an enum name into a code name by character substitution: '_' becomes a space, 'x'
        /// a hyphen, 'v' a slash and 'z' a colon. Every lowercase occurrence is replaced, so
        /// AISCvASD01 becomes "AISC/ASD01".
        /// </summary>
        public static string adjust(DesignCode c)
        {
            return c.ToString().Replace('_', ' ').Replace('x', '-').Replace('v', '/').Replace('z', ':');
        }
        internal StructDesign(int nextid, string name, List<StructList> l, List<StructLoadCaseCombination> ld, List<StructLoadCaseCombination> lw, List<Objectives> o)
            : base(nextid, name)
        {
            ListIds = l.ConvertAll(x => x.ID);
            StrengthComboIds = ld.ConvertAll(x => x.ID);
            DeflectionComboIds = lw.ConvertAll(x => x.ID);
            Objectives = o;
        }

        /// <summary>
        /// Configures in order: the design code, each objective scaled by mglf, the design groups,
        /// strength combos, then deflection combos. Only after that is the design started. A list
        /// id of 0 selects the group "ALL"; any other id is looked up by name in the registry
        /// lists. Returns true on every path.
        /// </summary>
        internal bool DesignBeams(ETABSv1.cSapModel s, double mglf, List<string> ok, List<string> notok, List<Structure.Elements.IStructBeam> la)
        {
            int ret = s.DesignSteel.SetCode(DesignCodeName);
            for(int i=0; i < Objectives.Count; i++)
                Objectives[i].ApplyObjective(s, mglf, ProjectContext);
            for (int i = 0; i < ListIds.Count; i++)
            {
                if (ListIds[i] == 0)
                    s.DesignSteel.SetGroup("ALL", true);
                else
                {
                    StructList b = ProjectContext.ModelRegistry.Lists[ListIds[i]];
                    s.DesignSteel.SetGroup(b.Name, true);
                }
            }
            for (int i = 0; i < StrengthComboIds.Count; i++)
                s.DesignSteel.SetComboStrength(ProjectContext.ModelRegistry.LoadCombinations[StrengthComboIds[i]].Name, true);
            for (int i = 0; i < DeflectionComboIds.Count; i++)
                s.DesignSteel.SetComboDeflection(ProjectContext.ModelRegistry.LoadCombinations[DeflectionComboIds[i]].Name, true);

            s.DesignSteel.StartDesign();
            int num = 0, numPass = 0, numFail = 0;
            string[] outputStrings = new string[0];
            // The first numPass output strings are passing members and the rest up to num failing
            // ones; with num 5 and numPass 3, indexes 0–2 go to ok and 3–4 to notok.
            s.DesignSteel.VerifyPassed(ref num, ref numPass,ref numFail, ref outputStrings);
            int i2;
            // i2 is declared outside the loops so the second loop resumes where the first stopped.
            for (i2 = 0; i2 < numPass; i2++)
                ok.Add(outputStrings[i2]);
            for (; i2 < num; i2++)
                notok.Add(outputStrings[i2]);

            // num and outputStrings are reused for the section list; each name is looked up in
            // Elements2, and a result that is not a SAPFrame is added as null.
            s.DesignSteel.VerifySections(ref num, ref outputStrings);
            for (int i = 0; i < num; i++)
            {
                string Name = outputStrings[i];
                SAP.SAPFrame sf = ProjectContext.ModelRegistry.Elements2.getByName(Name) as SAP.SAPFrame;
                la.Add(sf);
            }

            return true;
        }
    }
    /// <summary>
    /// Base objective that applies nothing and returns false; subclasses override ApplyObjective.
    /// </summary>
    public class Objectives
    {
        internal virtual bool ApplyObjective(ETABSv1.cSapModel m, double glf , StructureModel sm)
        {
            return false;
        }
    }
    public class TargetDisp : Objectives
    {
        internal int LoadCaseId = 0;
        internal List<int> NodeIds = new List<int>();
        internal List<double> Displacements = new List<double>();

        internal TargetDisp(StructLoadCase lc, List<StructNode> nodes, List<double> disp)
        {
            LoadCaseId = lc.ID;
            NodeIds = nodes.ConvertAll(x => x.ID);
            Displacements = disp;
        }
        /// <summary>
        /// Builds one array entry per node, with the displacement scaled by glf (0.02 at glf 1.5
        /// becomes 0.03). Displacements must hold at least as many values as NodeIds. Success is an
        /// API return code of 0.
        /// </summary>
        internal override bool ApplyObjective(ETABSv1.cSapModel m, double glf, StructureModel sm)
        {
            SAP.SAPLoadPattern lpt = sm.ModelRegistry.LoadPatterns[LoadCaseId];
            StructLoadCase lc = lpt;
            if (lc == null || NodeIds.Count <= 0)
                return false;
            string[] LCName = new string[NodeIds.Count];
            string[] LoadPattern = new string[NodeIds.Count];
            double[] DispRatio = new double[NodeIds.Count];
            for (int j = 0; j < NodeIds.Count; j++)
            {
                LCName[j] = lc.Name;
                LoadPattern[j] = sm.ModelRegistry.Nodes[NodeIds[j]].Name;
                DispRatio[j] = glf * Displacements[j];
            }
            return m.DesignSteel.SetTargetDispl(NodeIds.Count, ref LCName, ref LoadPattern, ref DispRatio, true) == 0;
        }
    }

    public class TargetModes : Objectives
    {
        internal int LoadCaseId = 0;
        internal List<int> ModeIds = new List<int>();
        internal List<double> Periods = new List<double>();

        /// <summary>
        /// Pads ModeIds so that each period has a mode, numbering on from the last given mode, or
        /// from 1 when none is given. Modes [2] with three periods give [2, 3, 4]; no modes with
        /// two periods give [1, 2]. The periods list is kept as the caller's instance.
        /// </summary>
        internal TargetModes(StructLoadCase lc, List<int> mode, List<double> tgtP)
        {
            LoadCaseId = lc.ID;
            if (mode != null)
                ModeIds.AddRange(mode);
            Periods = tgtP;
            if (ModeIds.Count < tgtP.Count)
            {
                int next = (mode == null || mode.Count == 0 ? 0 : mode[mode.Count - 1]) + 1;
                for (int i = ModeIds.Count; i < Periods.Count; i++)
                    ModeIds.Add(next++);
            }
        }
        internal override bool ApplyObjective(ETABSv1.cSapModel m, double glf, StructureModel sm)
        {
            SAP.SAPLoadPattern lpt = sm.ModelRegistry.LoadPatterns[LoadCaseId];
            StructLoadCase lc = lpt;
            if (lc == null || Periods.Count <= 0)
                return false;
            int[] arMode = ModeIds.ToArray();
            double[] arPeriod = Periods.ToArray();
            // The count passed is Periods.Count, so any mode ids beyond the number of periods are
            // not sent.
            return m.DesignSteel.SetTargetPeriod(Periods.Count, lc.Name, ref arMode, ref arPeriod, true) == 0;
        }
    }
}
/// <summary>
/// Six release flags plus index, group and an optional integer flag, read from a SUPPORT_CONDITION
/// definition.
/// </summary>
internal class FrameRelease : StructObj
{
    internal int Index;
    internal int Group;
    internal bool ReleaseU1;
    internal bool ReleaseU2;
    internal bool ReleaseU3;
    internal bool ReleaseR1;
    internal bool ReleaseR2;
    internal bool ReleaseR3;
    internal int Flag;
    public FrameRelease() : base() { }
    internal FrameRelease(int a, bool x, bool y, bool z, bool xx, bool yy, bool zz, int siz, int alu)
    {
        Index = a;
        ReleaseU1 = x;
        ReleaseU2 = y;
        ReleaseU3 = z;
        ReleaseR1 = xx;
        ReleaseR2 = yy;
        ReleaseR3 = zz;
        Group = siz;
        Flag = alu;
    }
    internal static FrameRelease Parse(string str)
    {
        return ParseFields(getFields(str)?.ToList());
    }
    /// <summary>
    /// Exactly 11 fields means kind, name, index, six flags (fields 3–8), group (9) and flag (10).
    /// Any other count means kind, index, six flags (2–7), group (8) and an optional flag at 9,
    /// with no name. A flag counts as true only when its value is exactly 1. An empty, "UNDEFINED"
    /// or unparsable last field leaves the flag at 0. For example,
    /// SUPPORT_CONDITION,S1,4,1,1,1,0,0,0,2,UNDEFINED gives Index 4, the first three releases true,
    /// Group 2 and Flag 0.
    /// </summary>
    internal static FrameRelease ParseFields(List<string> vals)
    {
        if (vals == null)
            return null;
        if (string.Compare(DefinitionTokenizer.UCfirst(vals[0]), "SUPPORT_CONDITION", true) != 0)
            return null;
        int val = 0;
        if (vals.Count == 11)
        {
            if (!string.IsNullOrEmpty(vals[10]) && string.Compare(vals[10], "UNDEFINED", true) != 0)
                int.TryParse(vals[10], out val);

            bool x = false;
            bool y = false;
            bool z = false;
            bool xx = false;
            bool yy = false;
            bool zz = false;
            if (int.Parse(vals[3]) == 1)
                x = true;
            if (int.Parse(vals[4]) == 1)
                y = true;
            if (int.Parse(vals[5]) == 1)
                z = true;
            if (int.Parse(vals[6]) == 1)
                xx = true;
            if (int.Parse(vals[7]) == 1)
                yy = true;
            if (int.Parse(vals[8]) == 1)
                zz = true;
            return new FrameRelease(int.Parse(vals[2]), x, y, z, xx, yy, zz, int.Parse(vals[9]), val) { Name = vals[1] };
        }
        if (vals.Count > 9 && !string.IsNullOrEmpty(vals[9]) && string.Compare(vals[9], "UNDEFINED", true) != 0)
            int.TryParse(vals[9], out val);

        bool x2 = false, y2 = false, z2 = false, xx2 = false, yy2 = false, zz2 = false;
        if (int.Parse(vals[2]) == 1)
            x2 = true;
        if (int.Parse(vals[3]) == 1)
            y2 = true;
        if (int.Parse(vals[4]) == 1)
            z2 = true;
        if (int.Parse(vals[5]) == 1)
            xx2 = true;
        if (int.Parse(vals[6]) == 1)
            yy2 = true;
        if (int.Parse(vals[7]) == 1)
            zz2 = true;
        return new FrameRelease(int.Parse(vals[1]), x2, y2, z2, xx2, yy2, zz2, int.Parse(vals[8]), val);
    }
}
