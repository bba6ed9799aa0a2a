/*
 * Models a structural area between registry nodes and carries it between several forms. It parses
 * "Area=…" token lists into areas registered by ID and writes them back as text. It bakes them
 * into an ETABS model through cSapModel and builds Rhino perimeter curves and planar breps. It
 * also converts them to IFC surface members. Nested classes format auto-mesh and edge-release
 * settings as key='value' attribute strings, and PolylineArea builds an area from a Rhino polyline
 * by looking up one node per vertex. SAPMassSource holds mass-source settings, which it sends to
 * ETABS or writes as table rows. Node, section and label lookups all go through
 * ProjectContext.ModelRegistry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZenviNia.Structure;
// using ZenviNia.Structure.Base; (no such namespace in the project)
using ZenviNia.Structure.Props;
using Rhino.Geometry;
using ZenviNia.Ifc;
using static ZenviNia.Structure.Elements.StructElem;
using ZenviNia.Structure.Elements;
// using static ZenviNia.Structure.FileProcessor; (no such class in the project)
using Rhino.Geometry.Collections;
namespace ZenviNia.Structure.SAP
{
	public class SAPArea : SAPElem, IStructFiniteElement
	{
		/// <summary>
		/// Passed unchanged to SetEdgeConstraint as the last step of BakeToModel.
		/// </summary>
		public bool mGenerateEdgeConstraint = false;
		/// <summary>
		/// When null, BakeToModel sets no stiffness modifiers; otherwise its ten factors are sent
		/// in the order built there.
		/// </summary>
		public SAPShell.PROP_SHELL_MOD mModifier = null;
		/// <summary>
		/// BakeToModel assigns each spring whose UniqueName is non-empty and creates the spring
		/// property first if the model lacks one of that name.
		/// </summary>
		public List<SAPAreaSpring> mAreaSprings = new List<SAPAreaSpring>();
        /// <summary>
        /// Automatic meshing settings for a wall, written as one attribute string by ToString.
        /// </summary>
        public class AutoMeshWall
        {
            public AutoMeshWall() { }
            /// <summary>
            /// Automatic mode: no grid, so NumVertical and NumHorizontal stay 0.
            /// </summary>
            public AutoMeshWall(bool addRestraints) { UseGrid = false; AddRestraints = addRestraints; }
            /// <summary>
            /// Because AddRestraints starts false, the |= leaves it equal to addRestraints.
            /// </summary>
            public AutoMeshWall(int nodesVertical, int nodesHorizontal, bool addRestraints) { UseGrid = true; NumVertical = nodesVertical; NumHorizontal = nodesHorizontal; AddRestraints |= addRestraints; }
            public bool Active = true;
            internal bool UseGrid = true;
            internal bool AddRestraints = false;
            internal int NumHorizontal;
            internal int NumVertical;
            /// <summary>
            /// NumVertical goes to AutoMeshWallIntNMax and NumHorizontal to AutoMeshWallExtNMax.
            /// IntAuto is '0' in grid mode and '1' otherwise; the method, max height and ExtAuto
            /// values are fixed. Example: new AutoMeshWall(3, 5, true) gives IntAuto='0',
            /// IntNMax='3', ExtNMax='5', Restraints='1'.
            /// </summary>
            public override string ToString() { return "AutoMeshWallActive='" + Active.ToString() + "' AutoMeshWallIntAuto='" + (UseGrid ? "0" : "1") +
                    "' AutoMeshWallIntNMax='" + NumVertical.ToString() + "' AutoMeshWallIntMethod='1' AutoMeshWallIntMaxH='0.75'" +
                    " AutoMeshWallExtAuto='0' AutoMeshWallExtNMax='" + NumHorizontal.ToString() +
                    "' AutoMeshWallRestraints='" + (AddRestraints ? "1'" : "0'"); }
        }
        public AutoMeshWall mAutoMesh = null;
        /// <summary>
        /// Release flags and optional spring values for some or all edges of an area, written as
        /// one attribute string.
        /// </summary>
        public class AreaEdgeRelease
        {
            /// <summary>
            /// Edge numbers are written space-separated; an empty list is written as
            /// EdgeList='All'.
            /// </summary>
            List<int> _Edges = new List<int>();
            public List<int> Edges { get { return _Edges; } private set { _Edges = value; } }
            bool _inplaneshear = false, _inplaneforce = false, _outplaneshear = false, _bending = false, _twisting = false;
            public bool ReleasedInPlaneShear { get { return _inplaneshear; } set { _inplaneshear = value; } }
            public bool ReleasedInPlaneDirectForce { get { return _inplaneforce; } set { _inplaneforce = value; } }
            public bool ReleasedOutOfPlaneShear { get { return _outplaneshear; } set { _outplaneshear = value; } }
            public bool ReleasedBending { get { return _bending; } set { _bending = value; } }
            public bool ReleasedTwisting { get { return _twisting; } set { _twisting = value; } }
            /// <summary>
            /// A spring value of 0 means no spring, and ToString then omits that attribute.
            /// </summary>
            double _inplaneshearspring = 0, _inplaneforcespring = 0, _outplaneshearspring = 0, _bendingspring = 0, _twistingspring = 0;
            public double SpringInPlaneShear { get { return _inplaneshearspring; } set { _inplaneshearspring = value; } }
            public double SpringInPlaneDirectForce { get { return _inplaneforcespring; } set { _inplaneforcespring = value; } }
            public double SpringOutOfPlaneShear { get { return _outplaneshearspring; } set { _outplaneshearspring = value; } }
            public double SpringBending { get { return _bendingspring; } set { _bendingspring = value; } }
            public double SpringTwisting { get { return _twistingspring; } set { _twistingspring = value; } }
            public AreaEdgeRelease() { }
            public override string ToString()
            {
                // Each release flag is always written as 1 or 0, while spring attributes appear
                // only when nonzero. Example: Edges {1, 3} with only bending released gives
                // EdgeList='1 3' and PlsRelBending='1', with the other four flags '0'.
                return "EdgeList='" + (Edges.Count == 0 ? "All" : string.Join(" ", Edges)) + "' PlsRelIpShear='" + (ReleasedInPlaneShear ? "1" : "0") +
                    "' PlsRelIpForce='" + (ReleasedInPlaneDirectForce ? "1" : "0") +
                    "' PlsRelOpShear='" + (ReleasedOutOfPlaneShear ? "1" : "0") +
                    "' PlsRelBending='" + (ReleasedBending ? "1" : "0") +
                    "' PlsRelTwist='" + (ReleasedTwisting ? "1" : "0") +
                    (SpringInPlaneShear == 0 ? "" : "' PlsSprIpShear='" + SpringInPlaneShear.ToString()) +
                    (SpringInPlaneDirectForce == 0 ? "" : "' PlsSprIpForce='" + SpringInPlaneDirectForce.ToString()) +
                    (SpringOutOfPlaneShear == 0 ? "" : "' PlsSprOpShear='" + SpringOutOfPlaneShear.ToString()) +
                    (SpringBending == 0 ? "" : "' PlsSprBending='" + SpringBending.ToString()) +
                    (SpringTwisting == 0 ? "" : "' PlsSprTwist='" + SpringTwisting.ToString());
            }
        }
        /// <summary>
        /// Shape of one curved edge of an area; Perimeter reads only Kind and Points[0].
        /// </summary>
        internal class SegmentEdge
        {
            internal SegmentKind Kind;
            internal List<Point3d> Points = new List<Point3d>();
            /// <summary>
            /// This constructor always makes an arc whose single point is the interior point the
            /// arc passes through.
            /// </summary>
            internal SegmentEdge(Point3d point) { Kind = SegmentKind.Arc; Points.Add(point); }
            internal enum SegmentKind { Line = 0, Arc = 1, Spline = 2, Polyline = 3, Ellipse = 4 }
        }
        /// <summary>
        /// Null or empty means all edges are straight. Entry i describes the edge from node i to
        /// node i+1, and the edge after the last node wraps to node 0.
        /// </summary>
        internal List<SAPArea.SegmentEdge> CurvedEdges = null;
        public List<double> JointOffsets = new List<double>();
        public List<AreaEdgeRelease> EdgeReleases = new List<AreaEdgeRelease>();
		internal SAPArea(IStructFiniteElement el) : base(el) { mElemType = ELEMTYPE.AREA;         }
        public string Label = ""; public string Storey = "";
		/// <summary>
		/// A new default area has room for four node IDs, all 0.
		/// </summary>
		public SAPArea() { mElemType = ELEMTYPE.AREA; mNodes = new int[4]; }
		/// <summary>
		/// mNodeCount follows the length of the given node array.
		/// </summary>
		internal SAPArea(int elementID, int sectionID, int[] nodeIds) : base( elementID,  sectionID,  nodeIds) { mElemType = ELEMTYPE.AREA; mNodeCount = nodeIds.Length; }
		/// <summary>
		/// Tokenizes the formatted definition and hands the tokens to FromLines.
		/// </summary>
		internal static SAPArea Parse(string strDef, StructureAnalysisModel mb, double scale)
		{
			return FromLines(DefinitionTokenizer.fromFormatted(strDef), mb, scale);
		}
		/// <summary>
		/// The first token must be "Area=&lt;id&gt;", matched case-insensitively, or null is
		/// returned. int.Parse throws on non-numeric text.
		/// </summary>
		internal static SAPArea FromLines(List<string> strs, StructureAnalysisModel mb, double scale)
		{
			int i = strs.Count;
			if (strs.Count < 1)
				return null;

			if (!strs[0].StartsWith("Area=", true, System.Globalization.CultureInfo.CurrentCulture))
				return null;

			int area = int.Parse(strs[0].Substring(5)); SAPArea a = new SAPArea(area, -1, new int[4]);
			// establishByID's result replaces the new instance, so the points below are written
			// onto whatever area the registry returns for that ID.
			a = mb.ModelRegistry.Areas.establishByID(area, a);
			// Tokens are expected in the order NumPts, Point1 … Point4. Each match advances j, and
			// the loop's own j++ then moves past the next one. Example: [Area=5, NumPts=4,
			// Point1=1, Point2=2, Point3=3, Point4=4] is read through Point4, and j reaches 6 to
			// break. At most four points are read.
			for (int j = 1; j < i; j++)
			{
				if (strs[j].StartsWith("NumPts=", true, System.Globalization.CultureInfo.CurrentCulture))
				{
					int n = int.Parse(strs[j].Substring(7)); a.mNodes = new int[n];
					if (++j >= i) break;
				}
				if (strs[j].StartsWith("Point1=", true, System.Globalization.CultureInfo.CurrentCulture))
				{
					a.mNodes[0] = int.Parse(strs[j].Substring(7));
					if (++j >= i) break;
				}
				if (strs[j].StartsWith("Point2=", true, System.Globalization.CultureInfo.CurrentCulture))
				{
					a.mNodes[1] = int.Parse(strs[j].Substring(7));
					if (++j >= i) break;
				}
				if (strs[j].StartsWith("Point3=", true, System.Globalization.CultureInfo.CurrentCulture))
				{
					a.mNodes[2] = int.Parse(strs[j].Substring(7));
					if (++j >= i) break;
				}
				if (strs[j].StartsWith("Point4=", true, System.Globalization.CultureInfo.CurrentCulture))
				{
					a.mNodes[3] = int.Parse(strs[j].Substring(7));
					if (++j >= i) break;
				}
			}
			return a;
		}
		public override string ToString()
		{
			// n is the node array length. Example: ID 7 with nodes {1, 2, 3} gives "Area=7
			// NumPts=3 Point1=1 Point2=2 Point3=3", the token format FromLines reads back.
			int n = mNodes.GetUpperBound(0) + 1;
			string str = "Area=" + ID.ToString() + " NumPts=" + n.ToString();
			for (int i = 1; i <= n; i++)
				str += " Point" + i.ToString() + "=" + mNodes[i - 1].ToString();
			return str;
		}
		/// <summary>
		/// Returns false only when AddByPoint fails; failures of later assignments are printed or
		/// ignored, and the result is still true.
		/// </summary>
		internal override bool BakeToModel(ETABSv1.cSapModel sapModel, StructureAnalysisModel.BakeOptions options, StructureAnalysisModel.BakeFactory factory)
		{
			ETABSv1.cAreaObj areaObj = sapModel.AreaObj;
			double factorL = options.lengthScale, factorF = options.forceScale;
			// A property ID of 0 or below uses the section named "Default".
			Struct2DProp section = mPropID > 0 ? ProjectContext.ModelRegistry.Props2D[mPropID] : null;
			string sectionName = section == null ? "Default" : section.Name;
			int n = mNodes.Length;
			string[] pointNames = new string[n];
			for (int i = 0; i < n; i++)
			{
				// Point names come from the registry node for each ID in mNodes, in node order.
				StructNode node = ProjectContext.ModelRegistry.Nodes[mNodes[i]];
				pointNames.SetValue(node.Name, i);
			}
			int ret = 0;
			// UniqueName is passed by ref and receives the name ETABS assigns. When Flagged,
			// UniqueName is also the user name; otherwise Name is.
			if (Flagged)
                ret = areaObj.AddByPoint(n, ref pointNames, ref UniqueName, sectionName, UniqueName);
            else
                ret = areaObj.AddByPoint(n, ref pointNames, ref UniqueName, sectionName, Name);
			if (ret != 0)
			{
				ggBasic.printMessage("Addition of Area failed: Name=" + UniqueName + " Area=" + ID.ToString() + " numpts=" + n.ToString() + " points=" + string.Join(",", pointNames));
				return false;
			}
            // A negative property ID marks the area as an opening.
            if (mPropID < 0)
				ret = areaObj.SetOpening(UniqueName, true, DefaultItemType);
            areaObj.SetLocalAxes(UniqueName, OrientAngle, DefaultItemType);
            // Pier and spandrel labels are set only for IDs above 0, resolved to names through the
            // registry.
            if (mSpandrelLabel > 0)
				areaObj.SetSpandrel(UniqueName, ProjectContext.ModelRegistry.SpandrelLabels.getByID(mSpandrelLabel).Name, ETABSv1.eItemType.Objects);
			if (mPierLabel > 0)
				areaObj.SetPier(UniqueName, ProjectContext.ModelRegistry.PierLabels.getByID(mPierLabel).Name, ETABSv1.eItemType.Objects);
            if (mAreaSprings.Count > 0)
            {
                // ret holds the result of the last spring call and starts at 1. So if no spring
                // has a UniqueName, the message below is still printed.
                ret = 1;
			    foreach(SAPAreaSpring spring in mAreaSprings)
            {
                    if (!string.IsNullOrEmpty(spring.UniqueName))
                    {
                        int nSprs = 0;
                        string[] propNames = new string[] { };
                        // The model's spring property names are read again for each spring, so a
                        // property made for an earlier spring is found by name.
                        sapModel.PropAreaSpring.GetNameList(ref nSprs, ref propNames);
                        if (!propNames.Contains(spring.Name))
                        {
                            // Each stiffness is scaled by factorL³·factorF before being sent.
                            ret = sapModel.PropAreaSpring.SetAreaSpringProp(spring.Name, spring.U1 * factorL * factorL * factorL * factorF, spring.U2 * factorL * factorL * factorL * factorF, spring.U3 * factorL * factorL * factorL * factorF, (int)spring.NonlinearOptionDir3, 1, "", 0, 0, 0, "", "");
                             ret = sapModel.AreaObj.SetSpringAssignment(UniqueName, spring.Name, DefaultItemType);
                        }
                        else
                            ret = sapModel.AreaObj.SetSpringAssignment(UniqueName, spring.Name, DefaultItemType);
                    }
                }
                if (ret != 0)
				    ggBasic.printMessage("Setting spring assignment for Area=" + UniqueName);
            }
			if (mModifier != null)
            {
                // Order: membrane 11, 22, 12; bending 11, 22, 12; shear 13, 23; mass; weight.
                double[] modifiers = new double[] { mModifier.Membrane11Factor, mModifier.Membrane22Factor, mModifier.Membrane12Factor, mModifier.Bending11Factor, mModifier.Bending22Factor, mModifier.Bending12Factor, mModifier.Shear13Factor, mModifier.Shear23Factor, mModifier.MassFactor, mModifier.WeightFactor };
				sapModel.AreaObj.SetModifiers(UniqueName, ref modifiers);
            }
			// The edge-constraint result is not checked.
			ret = areaObj.SetEdgeConstraint(UniqueName, mGenerateEdgeConstraint, DefaultItemType);
            return true;
        }
        /// <summary>
        /// The loop runs at most once. A failed group assignment gives true when Flagged; otherwise
        /// the message is printed and false is returned.
        /// </summary>
        internal bool AssignToGroup(ETABSv1.cSapModel sapModel, string group)
		{
			int ret;
			while ((ret = sapModel.AreaObj.SetGroupAssign(UniqueName, group, false, DefaultItemType)) != 0)
			{
				if (Flagged)
					break;
				ggBasic.printMessage("Assigning Area=" + group + " is to  Struct Node=" + UniqueName);
				return false;
			}
			return true;
		}
		/// <summary>
		/// NodeC expects at least three nodes, and NodeD is 0 for a three-node area.
		/// </summary>
		public int NodeC { get { return mNodes[2]; } }
        public int NodeD { get { return mNodes.Length <= 3 ? 0 : mNodes[3]; } }
        /// <summary>
        /// Builds the closed outline from the registry node points. With CurvedEdges, one segment
        /// is added per entry, each ending at the next node and wrapping to node 0. A null or
        /// non-arc entry gives a line, and an arc passes through Points[0]. Without CurvedEdges,
        /// lines join consecutive nodes and a last line returns to the start. Example: nodes A, B,
        /// C give A–B, B–C, C–A.
        /// </summary>
        public PolyCurve Perimeter()
        {
            PolyCurve p = new PolyCurve();
            StructureArray<FrameSection> n = ProjectContext.ModelRegistry.Nodes;
            Point3d p0 = n[mNodes[0]].Point;
            Point3d s = n[mNodes[0]].Point;
            if (CurvedEdges != null && CurvedEdges.Count > 0)
            {
                int c = mNodes.Length;
                for (int i = 0; i < CurvedEdges.Count; i++)
                {
                    SAPArea.SegmentEdge h = CurvedEdges[i];
                    // Example: with four nodes, entry 3 has kn = 0, so that edge closes back on
                    // the first node.
                    int kn = i + 1 >= c ? 0 : i + 1;
                    int jj = mNodes[kn];
                    Point3d pe = n[jj].Point;
                    if (h == null || h.Kind != SAPArea.SegmentEdge.SegmentKind.Arc)
                        p.Append(new Line(p0, pe));
                    else
                    {
                        Point3d ph = h.Points[0];
                        p.Append(new Arc(p0, ph, pe));
                    }
                    p0 = pe;
                }
            }
            else
            {
                foreach (int i in mNodes.Skip(1))
                {
                    Point3d pn = n[i].Point;
                    p.Append(new Line(p0, pn));
                    p0 = pn;
                }
                p.Append(new Line(p0, s));
            }
            return p;
        }
        public virtual Rhino.Geometry.Brep GetBrep()
        {
            PolyCurve p = Perimeter();
            // The 0.0001 value is the planar-brep tolerance passed to Brep.CreatePlanarBreps.
            Brep[] bs = p == null ? null : Brep.CreatePlanarBreps(p, 0.0001);
            // A brep is returned only when the perimeter yields exactly one.
            return bs == null || bs.Length != 1 ? null : bs[0];
        }
        /// <summary>
        /// Returns a new list, so changing it does not change mNodes.
        /// </summary>
        public List<int> Nodes() { return mNodes.ToList(); }
        internal override IfcStructuralMember ToIfcStructuralMember(IfcStructuralAnalysisModel model, StructureAnalysisModel.ConvertToIfcOptions options, IfcConversionCache uoi)
        {
            List<IfcVertexPoint> vps = new List<IfcVertexPoint>();
            // Each node gives the vertex of its IFC point connection, or null when it has none; a
            // null vertex makes getIfcStructuralMember return null.
            foreach (int i in mNodes)
            {
                FrameSection t = ProjectContext.ModelRegistry.Nodes[i];
                vps.Add(t.mIfcPointConnection?.GetVertex());
            }
            return getIfcStructuralMember(model, vps, uoi);
        }
        /// <summary>
        /// The area's surface member on a face through the vertices, with its shell's thickness
        /// and material (membrane, plate or shell as the shell is); kept in mIfcStructuralMember.
        /// Null without a model or shell, or when a vertex is missing.
        /// </summary>
        IfcStructuralMember getIfcStructuralMember(IfcStructuralAnalysisModel model, List<IfcVertexPoint> vertices, IfcConversionCache cache)
        {
            // Cleared first, so a failed conversion leaves no earlier member behind.
            mIfcStructuralMember = null;
            SAPShell sh = ProjectContext.ModelRegistry.Props2D[mPropID];
            if (model == null || sh == null || vertices.Contains(null))
                return null;
            StructMaterial mat = ProjectContext.ModelRegistry.Materials[sh.mMaterialID];
            IfcStructuralSurfaceMemberTypeEnum type = sh.mShellType == ShellType.Membrane ? IfcStructuralSurfaceMemberTypeEnum.MEMBRANE_ELEMENT
                : sh.mShellType == ShellType.PlateThin || sh.mShellType == ShellType.PlateThick ? IfcStructuralSurfaceMemberTypeEnum.BENDING_ELEMENT : IfcStructuralSurfaceMemberTypeEnum.SHELL;
            IfcStructuralSurfaceMember m = new IfcStructuralSurfaceMember(model, new IfcFace(vertices), type, sh.mThickness, mat?.getMaterial(model.Database, cache), ID) { Name = genName() };
            // An existing Guid is carried onto the IFC member; otherwise the member keeps its own.
            if (Guid != Guid.Empty)
                m.Guid = Guid;
            return mIfcStructuralMember = m;
        }
        /// <summary>
        /// The cache is static, so every area shares one last-seen ID and name pair. The initial
        /// pair (0, "") makes property ID 0 return "" without a lookup. A section not found in the
        /// registry returns "" and leaves the cache unchanged.
        /// </summary>
        internal string GetSectionName()
        {
            int nID = mPropID;
            if (nID == mCachedSectionId)
                return mCachedSectionName;
            else
            {
                SAPShell area = ProjectContext.ModelRegistry.Props2D[mPropID];
                if (area != null)
                {
                    mCachedSectionName = area.Name;
                    mCachedSectionId = mPropID;
                    return area.Name;
                }
            }
            return "";
        }
        internal static string SharedTag = "Iso";
        private static string mCachedSectionName = "";
        private static int mCachedSectionId = 0;
        public string AnalysisSection { get { return GetSectionName(); } }
    }
}
/// <summary>
/// An area whose nodes come from the vertices of a Rhino polyline.
/// </summary>
internal class PolylineArea : ZenviNia.Structure.SAP.SAPArea
{
    internal PolylineArea(int elementID, int sectionID, int[] nodeIds) : base(elementID, sectionID, nodeIds) { }
    /// <summary>
    /// A closed polyline repeats its first point at the end, so that last point is skipped.
    /// Example: a closed rectangle of five points gives four nodes. num1 is shared by ref across
    /// the lookups, and the out flag is not used. ProjectContext is set before any lookup.
    /// </summary>
    internal PolylineArea(int id, int num, Polyline pLn, ZenviNia.Structure.StructureAnalysisModel model) : base(id, num, new int[] {})
    {
        ProjectContext = model;
        List<int> inds = new List<int>();
        int num1 = 1;
        bool lastPointAddedPreviously = false;
        for (int i = 0; i < pLn.Count; i++)
        {
            if (i == pLn.Count - 1 && pLn.IsClosed)
                break;
            Point3d p = pLn[i];
            FrameSection newnode1 = model.ModelRegistry.findStructNode(p, ref num1, model.ModelRegistry.mdTol, out lastPointAddedPreviously);
            inds.Add(newnode1.ID);
        }
        mNodes = inds.ToArray();
    }
}
namespace ZenviNia.Structure.SAP
{
    /// <summary>
    /// Mass-source definition: which kinds of mass are included, load patterns with multipliers,
    /// and centroid options.
    /// </summary>
    public class SAPMassSource : StructObj
    {
        internal bool IsDefault = false;
        internal bool IncludeLateralMass = true, IncludeVerticalMass = true, SelfMass = true, MassFromMass = true, MassFromLoads = true, MoveMassCentroid = true;
        internal bool LumpMassAtStories = false;
        internal double MoveX, MoveY;
        internal List<string> PatternNames = new List<string>();
        internal List<double> PatternFactors = new List<double>();
        public SAPMassSource() { }
        public SAPMassSource(string name) { Name = UniqueName = name; }
        /// <summary>
        /// Pattern factors default to 1 where the factor list is shorter than the pattern list.
        /// Example: three patterns and factors {0.5} give 0.5, 1, 1. This keeps PatternNames and
        /// PatternFactors the same length.
        /// </summary>
        public SAPMassSource(string name, bool selfMass, bool massMass, bool massLoads, bool isDefault, List<SAPLoadPattern> patterns, List<double> patternFactors)
        {
            Name = UniqueName = name;
            SelfMass = selfMass;
            MassFromMass = massMass; MassFromLoads = massLoads;
            IsDefault = isDefault;
            for (int i = 0; i < patterns.Count; ++i) { PatternNames.Add(patterns[i].Name); PatternFactors.Add(i < patternFactors.Count ? patternFactors[i] : 1); }
        }
        /// <summary>
        /// Runs the shorter constructor first, then sets the lateral, vertical, lumping and
        /// centroid options.
        /// </summary>
        public SAPMassSource(string name, bool selfMass, bool massMass, bool massLoads, bool isDefault, bool includeLateralMass, bool includeVerticalMass, bool lumpMassAtStories, bool moveMassCentroid, double moveX, double moveY, List<SAPLoadPattern> patterns, List<double> patternFactors) : this(name, selfMass, massMass, massLoads, isDefault, patterns, patternFactors)
        {
            IncludeLateralMass = includeLateralMass; IncludeVerticalMass = includeVerticalMass; MoveMassCentroid = moveMassCentroid; LumpMassAtStories = lumpMassAtStories; MoveX = moveX; MoveY = moveY;
        }
        public override string ToString()
        {
            // Single quotes are removed from the name. Only the self-mass, mass, load and default
            // flags are written.
            string str = "UserName='" + UniqueName.Replace("'", "") + "' SelfMass='" + (SelfMass ? "Yes" : "No") +
                "' MassMass='" + (MassFromMass ? "Yes" : "No") +
                "' MassLoad='" + (MassFromLoads ? "Yes" : "No") +
                "' MassDef='" + (IsDefault ? "Yes" : "No");
            return str;
        }
        /// <summary>
        /// Only the self-mass, mass and load flags and the pattern list are sent. Exceptions are
        /// printed and give false.
        /// </summary>
        internal bool SendToEtabs(ETABSv1.cSapModel model)
        {
            try
            {
                string[] patternNames = PatternNames.ToArray();
                double[] factors = PatternFactors.ToArray();
                int ret = model.PropMaterial.SetMassSource_1(ref SelfMass, ref MassFromMass, ref MassFromLoads, PatternNames.Count, ref patternNames, ref factors);
                return ret == 0;
            }
            catch (Exception ex) { ggBasic.printMessage(ex.Message); }
            return false;
        }
        internal bool WriteMassSourceTable(DatabaseTableBase csvFileIO, double fi, double ff)
        {
            // Per-pattern rows are written only when loads are included and patterns exist. With
            // MassFromLoads set and an empty pattern list, the single row states
            // LoadPatternsIncluded = No.
            if (MassFromLoads && PatternNames.Count > 0)
            {
                // One row is written per load pattern, and the shared settings go only on the
                // first row. With no patterns listed, the single row below is written.
                for (int i = 0; i < PatternNames.Count; i++)
                {
                    TableRow row = csvFileIO.AddRow();
                    string name = PatternNames[i];
                    // Relies on PatternFactors being at least as long as PatternNames.
                    double f = PatternFactors[i];
                    row["Name"] = UniqueName;
                    row["PatName"] = name;
                    // Numbers are formatted with ggBasic.niDOT.
                    row["Mult"] = f.ToString(ggBasic.niDOT);
                    if (i == 0)
                    {
                        row["IsDefault"] = IsDefault ? "Yes" : "No";
                        row["ConsiderLateralInertialMass"] = IncludeLateralMass ? "Yes" : "No";
                        row["ConsiderVerticalInertialMass"] = IncludeVerticalMass ? "Yes" : "No";
                        row["InertialMassLocation"] = LumpMassAtStories ? "Yes" : "No";
                        row["SelfMassIncluded"] = SelfMass ? "Yes" : "No";
                        row["MassSourceIncluded"] = MassFromMass ? "Yes" : "No";
                        row["LoadPatternsIncluded"] = "Yes";
                        row["CalcsCenterMass"] = MoveMassCentroid ? "Yes" : "No";
                        // Centroid coordinates are left blank when MoveMassCentroid is false.
                        row["CenterMassX"] = MoveMassCentroid ? MoveX.ToString(ggBasic.niDOT) : "";
                        row["CenterMassY"] = MoveMassCentroid ? MoveY.ToString(ggBasic.niDOT) : "";
                    }
                }
            }
            else
            {
                TableRow row = csvFileIO.AddRow();
                row["Name"] = UniqueName;
                row["IsDefault"] = IsDefault ? "Yes" : "No";
                row["ConsiderLateralInertialMass"] = IncludeLateralMass ? "Yes" : "No";
                row["ConsiderVerticalInertialMass"] = IncludeVerticalMass ? "Yes" : "No";
                row["InertialMassLocation"] = LumpMassAtStories ? "Yes" : "No";
                row["SelfMassIncluded"] = SelfMass ? "Yes" : "No";
                row["MassSourceIncluded"] = MassFromMass ? "Yes" : "No";
                row["LoadPatternsIncluded"] = "No";
                row["CalcsCenterMass"] = MoveMassCentroid ? "Yes" : "No";
                row["CenterMassX"] = MoveMassCentroid ? MoveX.ToString(ggBasic.niDOT) : "";
                row["CenterMassY"] = MoveMassCentroid ? MoveY.ToString(ggBasic.niDOT) : "";
            }
            // Always reports success; the row writes are not checked.
            return true;
        }
    }
}
