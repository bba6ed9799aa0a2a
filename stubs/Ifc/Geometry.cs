// Stands in for part of the maker's IFC/STEP library: geometric and topological representation
// items (points, directions, placements, contexts, representations, vertices, edges, loops, faces,
// face sets, profiles, extrusions) and their conversion to and from Rhino geometry.
using System;
using System.Collections.Generic;
using System.Linq;
using Rhino.Geometry;
using ZenviNia.STEP;

namespace ZenviNia.Ifc
{
	[Step]
	public abstract class IfcRepresentationItem : BaseClassIfc
	{
		protected IfcRepresentationItem() { }
		protected IfcRepresentationItem(DatabaseIfc db) : base(db) { }
		/// <summary>Options of the geometry optimisation (the vertices to snap to, tolerances).</summary>
		public class GeometryOptimizeOptions
		{
			public object Vertices; public double Tolerance, AngleTolerance;
			public GeometryOptimizeOptions(object vertices, double tolerance, double angleTolerance) { Vertices = vertices; Tolerance = tolerance; AngleTolerance = angleTolerance; }
		}
		public class GeometryGenerateOptions
		{
			public object Vertices; public double Tolerance = 1e-5, AngleTolerance = Math.PI / 1800; public bool Precise;
			public GeometryGenerateOptions(DatabaseIfc db) { if (db != null) { Tolerance = db.Tolerance; AngleTolerance = db.ToleranceAngleRadians; } }
			public GeometryGenerateOptions(object vertices, double tolerance, double angleTolerance) { Vertices = vertices; Tolerance = tolerance; AngleTolerance = angleTolerance; }
		}
		public class ConvertCurveOptions
		{
			public double Tolerance = 1e-5;
			public ConvertCurveOptions() { }
			public ConvertCurveOptions(DatabaseIfc db) { if (db != null) Tolerance = db.Tolerance; }
		}
	}
	[Step] public abstract class IfcGeometricRepresentationItem : IfcRepresentationItem { protected IfcGeometricRepresentationItem() { } protected IfcGeometricRepresentationItem(DatabaseIfc db) : base(db) { } }

	[Step("Coordinates")]
	public class IfcCartesianPoint : IfcGeometricRepresentationItem
	{
		public double[] Coordinates = new double[3];
		/// <summary>The vertex standing on this point, if any.</summary>
		public IfcVertexPoint mOfVertex;
		internal IfcCartesianPoint() { }
		public IfcCartesianPoint(DatabaseIfc db, double x, double y, double z) : base(db) { Coordinates = new[] { x, y, z }; }
		public IfcCartesianPoint(DatabaseIfc db, double x, double y) : base(db) { Coordinates = new[] { x, y }; }
		public IfcCartesianPoint(DatabaseIfc db, Point3d p) : this(db, p.X, p.Y, p.Z) { }
		public Point3d Location { get { var c = Coordinates; return new Point3d(c[0], c[1], c.Length > 2 ? c[2] : 0); } }
	}
	[Step("DirectionRatios")]
	public class IfcDirection : IfcGeometricRepresentationItem
	{
		public double[] DirectionRatios;
		internal IfcDirection() { }
		public IfcDirection(DatabaseIfc db, Vector3d v) : base(db) { DirectionRatios = new[] { v.X, v.Y, v.Z }; }
		public IfcDirection(DatabaseIfc db, double x, double y) : base(db) { DirectionRatios = new[] { x, y }; }
		public Vector3d Vector { get { var c = DirectionRatios; return new Vector3d(c[0], c[1], c.Length > 2 ? c[2] : 0); } }
	}
	[Step("Location")]
	public abstract class IfcPlacement : IfcGeometricRepresentationItem
	{
		public IfcCartesianPoint Location;
		protected IfcPlacement() { }
		protected IfcPlacement(IfcCartesianPoint p) : base(p.mDays) { Location = p; }
	}
	[Step("Axis,RefDirection")]
	public class IfcAxis2Placement3D : IfcPlacement
	{
		public IfcDirection Axis, RefDirection;
		internal IfcAxis2Placement3D() { }
		public IfcAxis2Placement3D(IfcCartesianPoint location) : base(location) { }
		/// <summary>Axes parallel to the world axes are left unset.</summary>
		public IfcAxis2Placement3D(DatabaseIfc db, Plane p) : base(new IfcCartesianPoint(db, p.Origin))
		{
			if ((p.ZAxis - Vector3d.ZAxis).Length > 1e-9 || (p.XAxis - Vector3d.XAxis).Length > 1e-9) { Axis = new IfcDirection(db, p.ZAxis); RefDirection = new IfcDirection(db, p.XAxis); }
		}
		public Plane Plane
		{
			get
			{
				Vector3d z = Axis == null ? Vector3d.ZAxis : Axis.Vector, x = RefDirection == null ? Vector3d.XAxis : RefDirection.Vector;
				return new Plane(Location.Location, x, Vector3d.CrossProduct(z, x));
			}
		}
	}
	[Step("RefDirection")]
	public class IfcAxis2Placement2D : IfcPlacement
	{
		public IfcDirection RefDirection;
		internal IfcAxis2Placement2D() { }
		public IfcAxis2Placement2D(IfcCartesianPoint location) : base(location) { }
	}
	[Step]
	public abstract class IfcObjectPlacement : BaseClassIfc
	{
		protected IfcObjectPlacement() { }
		protected IfcObjectPlacement(DatabaseIfc db) : base(db) { }
		/// <summary>The placement in world coordinates.</summary>
		public abstract Plane PlacementPlane { get; }
	}
	[Step("PlacementRelTo,RelativePlacement")]
	public class IfcLocalPlacement : IfcObjectPlacement
	{
		public IfcObjectPlacement PlacementRelTo;
		public IfcAxis2Placement3D RelativePlacement;
		internal IfcLocalPlacement() { }
		public IfcLocalPlacement(IfcObjectPlacement relativeTo, IfcAxis2Placement3D placement) : base(placement.mDays) { PlacementRelTo = relativeTo; RelativePlacement = placement; }
		public override Plane PlacementPlane { get { return Place(RelativePlacement.Plane, PlacementRelTo?.PlacementPlane); } }
		/// <summary>The local plane l placed in the parent plane (l itself without one).</summary>
		internal static Plane Place(Plane l, Plane? parent)
		{
			if (parent == null) return l;
			Plane p = parent.Value;
			Func<Vector3d, Vector3d> v = a => a.X * p.XAxis + a.Y * p.YAxis + a.Z * p.ZAxis;
			return new Plane(p.Origin + v(new Vector3d(l.Origin)), v(l.XAxis), v(l.YAxis));
		}
	}

	[Step("ContextIdentifier,ContextType")]
	public abstract class IfcRepresentationContext : BaseClassIfc
	{
		public string ContextIdentifier, ContextType;
		protected IfcRepresentationContext() { }
		protected IfcRepresentationContext(DatabaseIfc db) : base(db) { }
	}
	[Step("CoordinateSpaceDimension,Precision,WorldCoordinateSystem,TrueNorth")]
	public class IfcGeometricRepresentationContext : IfcRepresentationContext
	{
		public int CoordinateSpaceDimension = 3;
		public double Precision = double.NaN;
		public IfcAxis2Placement3D WorldCoordinateSystem;
		public IfcDirection TrueNorth;
		internal IfcGeometricRepresentationContext() { }
		protected IfcGeometricRepresentationContext(DatabaseIfc db) : base(db) { }
		public IfcGeometricRepresentationContext(DatabaseIfc db, string type, IfcAxis2Placement3D wcs) : base(db) { ContextType = type; Precision = db.Tolerance; WorldCoordinateSystem = wcs; }
	}
	public enum IfcGeometricProjectionEnum { GRAPH_VIEW, SKETCH_VIEW, MODEL_VIEW, PLAN_VIEW, REFLECTED_PLAN_VIEW, SECTION_VIEW, ELEVATION_VIEW, USERDEFINED, NOTDEFINED }
	[Step("!ContextIdentifier,ContextType,*,*,*,*,ParentContext,TargetScale,TargetView,UserDefinedTargetView")]
	public class IfcGeometricRepresentationSubContext : IfcGeometricRepresentationContext
	{
		public enum SubContextIdentifier { Axis, Body, Box, FootPrint, Reference, Profile, Annotation }
		public IfcGeometricRepresentationContext ParentContext;
		public double TargetScale = double.NaN;
		public IfcGeometricProjectionEnum TargetView = IfcGeometricProjectionEnum.MODEL_VIEW;
		public string UserDefinedTargetView;
		internal IfcGeometricRepresentationSubContext() { }
		public IfcGeometricRepresentationSubContext(IfcGeometricRepresentationContext parent, SubContextIdentifier id) : base(parent.mDays)
		{
			ParentContext = parent; ContextIdentifier = id.ToString(); ContextType = parent.ContextType;
		}
	}

	[Step("ContextOfItems,RepresentationIdentifier,RepresentationType,Items")]
	public abstract class IfcRepresentation : BaseClassIfc
	{
		public IfcRepresentationContext ContextOfItems;
		public string RepresentationIdentifier, RepresentationType;
		public List<IfcRepresentationItem> Items = new List<IfcRepresentationItem>();
		/// <summary>The product shapes this representation belongs to.</summary>
		public SET<IfcProductDefinitionShape> mOfProductRepresentation = new SET<IfcProductDefinitionShape>();
		protected IfcRepresentation() { }
		protected IfcRepresentation(IfcRepresentationContext context, string identifier, string type, IfcRepresentationItem item) : base(context.mDays)
		{
			ContextOfItems = context; RepresentationIdentifier = identifier; RepresentationType = type;
			if (item != null) Items.Add(item);
		}
	}
	[Step] public abstract class IfcShapeModel : IfcRepresentation { protected IfcShapeModel() { } protected IfcShapeModel(IfcRepresentationContext c, string id, string type, IfcRepresentationItem item) : base(c, id, type, item) { } }
	[Step]
	public class IfcShapeRepresentation : IfcShapeModel
	{
		internal IfcShapeRepresentation() { }
		public IfcShapeRepresentation(IfcTriangulatedFaceSet tfs) : base(tfs.mDays.Factory.SubContext(IfcGeometricRepresentationSubContext.SubContextIdentifier.Body), "Body", "Tessellation", tfs) { }
		public IfcShapeRepresentation(IfcRepresentationContext context, string identifier, string type, IfcRepresentationItem item) : base(context, identifier, type, item) { }
	}
	[Step]
	public class IfcTopologyRepresentation : IfcShapeModel
	{
		internal IfcTopologyRepresentation() { }
		public IfcTopologyRepresentation(IfcRepresentationContext context, IfcTopologicalRepresentationItem item)
			: base(context, context.ContextIdentifier ?? "Reference", item is IfcVertex ? "Vertex" : item is IfcEdge ? "Edge" : item is IfcConnectedFaceSet ? "Shell" : "Face", item) { Relink(); }
		internal override void Relink() { foreach (var v in Items.OfType<IfcVertexPoint>()) if (!v.Represents.Contains(this)) v.Represents.Add(this); }
	}
	[Step("Name,Description,Representations")]
	public abstract class IfcProductRepresentation : BaseClassIfc
	{
		public string Name, Description;
		public List<IfcShapeModel> Representations = new List<IfcShapeModel>();
		protected IfcProductRepresentation() { }
		protected IfcProductRepresentation(IfcShapeModel rep) : base(rep.mDays) { Representations.Add(rep); Relink(); }
		internal override void Relink() { foreach (var r in Representations) if (r is IfcRepresentation x && !x.mOfProductRepresentation.Contains(this)) x.mOfProductRepresentation.Add((IfcProductDefinitionShape)this); }
	}
	[Step]
	public class IfcProductDefinitionShape : IfcProductRepresentation
	{
		/// <summary>The products with this shape.</summary>
		public SET<IfcProduct> ShapeOfProduct = new SET<IfcProduct>();
		internal IfcProductDefinitionShape() { }
		public IfcProductDefinitionShape(IfcShapeModel rep) : base(rep) { }
	}

	[Step] public abstract class IfcTopologicalRepresentationItem : IfcRepresentationItem { protected IfcTopologicalRepresentationItem() { } protected IfcTopologicalRepresentationItem(DatabaseIfc db) : base(db) { } }
	[Step] public abstract class IfcVertex : IfcTopologicalRepresentationItem { protected IfcVertex() { } protected IfcVertex(DatabaseIfc db) : base(db) { } }
	[Step("VertexGeometry")]
	public class IfcVertexPoint : IfcVertex
	{
		public IfcCartesianPoint VertexGeometry;
		/// <summary>The topology representations holding this vertex.</summary>
		public SET<IfcShapeModel> Represents = new SET<IfcShapeModel>();
		internal IfcVertexPoint() { }
		public IfcVertexPoint(IfcCartesianPoint point) : base(point.mDays) { VertexGeometry = point; Relink(); }
		internal override void Relink() { if (VertexGeometry != null) VertexGeometry.mOfVertex = this; }
	}
	[Step("EdgeStart,EdgeEnd")]
	public class IfcEdge : IfcTopologicalRepresentationItem
	{
		public IfcVertex EdgeStart, EdgeEnd;
		internal IfcEdge() { }
		public IfcEdge(IfcVertex start, IfcVertex end) : base(start.mDays) { EdgeStart = start; EdgeEnd = end; }
		public Line geometry() { return new Line(((IfcVertexPoint)EdgeStart).VertexGeometry.Location, ((IfcVertexPoint)EdgeEnd).VertexGeometry.Location); }
	}
	[Step]
	public abstract class IfcLoop : IfcTopologicalRepresentationItem
	{
		protected IfcLoop() { }
		protected IfcLoop(DatabaseIfc db) : base(db) { }
		/// <summary>The loop as a closed polyline (first point repeated at the end), null if it has curved parts.</summary>
		public virtual Polyline Polyline(double tolerance) { return null; }
		public PolyCurve Curve(double tolerance)
		{
			var pl = Polyline(tolerance); if (pl == null) return null;
			var pc = new PolyCurve(); for (int i = 1; i < pl.Count; i++) pc.Append(new Line(pl[i - 1], pl[i]));
			return pc;
		}
		/// <summary>The stand-in keeps the loop as it is.</summary>
		public void simplifyCrvRepresentation(object nodeOctree) { }
	}
	[Step("Polygon")]
	public class IfcPolyLoop : IfcLoop
	{
		public List<IfcCartesianPoint> Polygon = new List<IfcCartesianPoint>();
		internal IfcPolyLoop() { }
		public IfcPolyLoop(IEnumerable<IfcCartesianPoint> points) : base(points.First().mDays) { Polygon.AddRange(points); }
		public override Polyline Polyline(double tolerance) { var p = new Polyline(Polygon.Select(x => x.Location)); p.Add(p[0]); return p; }
	}
	[Step("Bound,Orientation")]
	public class IfcFaceBound : IfcTopologicalRepresentationItem
	{
		public IfcLoop Bound;
		public bool Orientation = true;
		internal IfcFaceBound() { }
		public IfcFaceBound(IfcLoop bound, bool orientation) : base(bound.mDays) { Bound = bound; Orientation = orientation; }
		public BoundingBox GetBoundingBox(bool accurate, double tolerance) { return new BoundingBox((IEnumerable<Point3d>)Bound.Polyline(tolerance) ?? new Point3d[0]); }
	}
	[Step]
	public class IfcFaceOuterBound : IfcFaceBound
	{
		internal IfcFaceOuterBound() { }
		public IfcFaceOuterBound(IfcLoop bound, bool orientation) : base(bound, orientation) { }
	}
	[Step("Bounds")]
	public class IfcFace : IfcTopologicalRepresentationItem
	{
		public List<IfcFaceBound> Bounds = new List<IfcFaceBound>();
		internal IfcFace() { }
		public IfcFace(IEnumerable<IfcFaceBound> bounds) : base(bounds.First().mDays) { Bounds.AddRange(bounds); }
		/// <summary>A face bounded by a loop through the vertices' points.</summary>
		public IfcFace(IEnumerable<IfcVertexPoint> vertices) : this(new IfcFaceBound[] { new IfcFaceOuterBound(new IfcPolyLoop(vertices.Select(v => v.VertexGeometry)), true) }) { }
		public Brep GenerateGeometry(GeometryGenerateOptions options)
		{
			var loops = Bounds.Select(b => b.Bound.Polyline(options.Tolerance)).Where(p => p != null).Select(p => (Curve)new PolylineCurve(p));
			var b = Brep.CreatePlanarBreps(loops, options.Tolerance);
			return b == null ? null : b[0];
		}
		public Brep GetBrep(GeometryGenerateOptions options) { return GenerateGeometry(options); }
		internal IEnumerable<Point3d> Points(double tolerance) { return Bounds.SelectMany(b => (IEnumerable<Point3d>)b.Bound.Polyline(tolerance) ?? new Point3d[0]); }
		public BoundingBox GetBoundingBox(bool accurate, double tolerance) { return new BoundingBox(Points(tolerance)); }
		/// <summary>The stand-in keeps the face's loops as they are.</summary>
		public void simplifyCurveRepresentation(object nodeOctree) { }
	}
	[Step("FaceSurface,SameSense")]
	public class IfcFaceSurface : IfcFace
	{
		public IfcSurface FaceSurface;
		public bool SameSense = true;
		internal IfcFaceSurface() { }
		public IfcFaceSurface(IEnumerable<IfcFaceBound> bounds, IfcSurface surface, bool sameSense) : base(bounds) { FaceSurface = surface; SameSense = sameSense; }
	}
	[Step] public abstract class IfcSurface : IfcGeometricRepresentationItem { protected IfcSurface() { } protected IfcSurface(DatabaseIfc db) : base(db) { } }
	[Step("Position")]
	public abstract class IfcElementarySurface : IfcSurface
	{
		public IfcAxis2Placement3D Position;
		protected IfcElementarySurface() { }
		protected IfcElementarySurface(IfcAxis2Placement3D position) : base(position.mDays) { Position = position; }
	}
	[Step] public class IfcPlane : IfcElementarySurface { internal IfcPlane() { } public IfcPlane(IfcAxis2Placement3D position) : base(position) { } }

	[Step("CfsFaces")]
	public class IfcConnectedFaceSet : IfcTopologicalRepresentationItem
	{
		public List<IfcFace> CfsFaces = new List<IfcFace>();
		internal IfcConnectedFaceSet() { }
		public IfcConnectedFaceSet(IEnumerable<IfcFace> faces) : base(faces.First().mDays) { CfsFaces.AddRange(faces); }
		/// <summary>One face per brep face: the longest loop is the outer bound, the others openings.</summary>
		public static List<IfcFace> createFrom(DatabaseIfc db, Brep brep, IfcRepresentationItem.ConvertCurveOptions options)
		{
			var faces = new List<IfcFace>();
			foreach (var f in brep.Faces)
			{
				var loops = Loops(f);
				if (loops.Count == 0) continue;
				faces.Add(new IfcFace(loops.Select((l, i) => i == 0 ? new IfcFaceOuterBound(new IfcPolyLoop(l.Select(p => new IfcCartesianPoint(db, p))), true)
					: new IfcFaceBound(new IfcPolyLoop(l.Select(p => new IfcCartesianPoint(db, p))), true))));
			}
			return faces;
		}
		/// <summary>A planar face's loops, chained from its edges, outer (largest) loop first, the
		/// outer loop turning anticlockwise about the face normal and the openings clockwise.</summary>
		internal static List<List<Point3d>> Loops(BrepFace f)
		{
			var b = f.ToBrep();
			var segs = b.Edges.Select(e => e.Line).ToList();
			double tol = 1e-9 * (1 + b.GetBoundingBox(true).Diagonal.Length);
			f.TryGetPlane(out Plane pl, tol);
			var loops = new List<List<Point3d>>();
			while (segs.Count > 0)
			{
				var loop = new List<Point3d> { segs[0].From, segs[0].To }; segs.RemoveAt(0);
				for (bool found = true; found && loop[0].DistanceTo(loop[loop.Count - 1]) > tol;)
				{
					found = false;
					for (int i = 0; i < segs.Count && !found; i++)
					{
						Point3d last = loop[loop.Count - 1];
						if (segs[i].From.DistanceTo(last) <= tol) loop.Add(segs[i].To);
						else if (segs[i].To.DistanceTo(last) <= tol) loop.Add(segs[i].From);
						else continue;
						segs.RemoveAt(i); found = true;
					}
				}
				loop.RemoveAt(loop.Count - 1);
				if (loop.Count > 2) loops.Add(loop);
			}
			loops = loops.OrderByDescending(l => new BoundingBox(l).Diagonal.Length).ToList();
			for (int i = 0; i < loops.Count; i++)
				if ((Normal(loops[i]) * pl.ZAxis > 0) != (i == 0)) loops[i].Reverse();
			return loops;
		}
		static Vector3d Normal(List<Point3d> l)
		{
			var n = new Vector3d();
			for (int i = 0; i < l.Count; i++) { Point3d a = l[i], b = l[(i + 1) % l.Count]; n += new Vector3d((a.Y - b.Y) * (a.Z + b.Z), (a.Z - b.Z) * (a.X + b.X), (a.X - b.X) * (a.Y + b.Y)); }
			return n;
		}
		public BoundingBox GetBoundingBox(bool accurate) { return new BoundingBox(CfsFaces.SelectMany(f => f.Points(1e-5))); }
		/// <summary>The stand-in keeps the faces as they are (no merging or snapping).</summary>
		public void optimizeGeometry(IfcRepresentationItem.GeometryOptimizeOptions options, object nodeOctree) { }
	}

	[Step("CoordList")]
	public class IfcCartesianPointList3D : IfcGeometricRepresentationItem
	{
		public List<double[]> CoordList = new List<double[]>();
		internal IfcCartesianPointList3D() { }
		public IfcCartesianPointList3D(DatabaseIfc db, IEnumerable<Point3d> points) : base(db) { CoordList.AddRange(points.Select(p => new[] { p.X, p.Y, p.Z })); }
	}
	[Step("Coordinates")]
	public abstract class IfcTessellatedFaceSet : IfcGeometricRepresentationItem
	{
		public IfcCartesianPointList3D Coordinates;
		protected IfcTessellatedFaceSet() { }
		protected IfcTessellatedFaceSet(IfcCartesianPointList3D points) : base(points.mDays) { Coordinates = points; }
	}
	[Step("Normals,Closed,CoordIndex,PnIndex")]
	public class IfcTriangulatedFaceSet : IfcTessellatedFaceSet
	{
		public List<double[]> Normals = new List<double[]>();
		public bool? Closed;
		/// <summary>Triangles as 1-based indices into Coordinates.</summary>
		public List<int[]> CoordIndex = new List<int[]>();
		public int[] PnIndex;
		internal IfcTriangulatedFaceSet() { }
		/// <summary>A mesh's faces as triangles (a quad gives two).</summary>
		public IfcTriangulatedFaceSet(DatabaseIfc db, Mesh mesh) : base(new IfcCartesianPointList3D(db, mesh.Vertices.Select(v => new Point3d(v.X, v.Y, v.Z))))
		{
			foreach (var f in mesh.Faces)
			{
				CoordIndex.Add(new[] { f.A + 1, f.B + 1, f.C + 1 });
				if (f.C != f.D) CoordIndex.Add(new[] { f.A + 1, f.C + 1, f.D + 1 });
			}
		}
		public Mesh toMesh()
		{
			if (Coordinates == null) return null;
			var m = new Mesh();
			foreach (var c in Coordinates.CoordList) m.Vertices.Add(new Point3d(c[0], c[1], c[2]));
			foreach (var t in CoordIndex) m.Faces.AddFace(t[0] - 1, t[1] - 1, t[2] - 1);
			return m;
		}
	}
	[Step] public abstract class IfcCurve : IfcGeometricRepresentationItem { protected IfcCurve() { } protected IfcCurve(DatabaseIfc db) : base(db) { } }
	[Step] public abstract class IfcBoundedCurve : IfcCurve { protected IfcBoundedCurve() { } protected IfcBoundedCurve(DatabaseIfc db) : base(db) { } }
	[Step("Points")]
	public class IfcPolyline : IfcBoundedCurve
	{
		public List<IfcCartesianPoint> Points = new List<IfcCartesianPoint>();
		internal IfcPolyline() { }
		public IfcPolyline(IEnumerable<IfcCartesianPoint> points) : base(points.First().mDays) { Points.AddRange(points); }
	}

	public enum IfcProfileTypeEnum { CURVE, AREA }
	[Step("ProfileType,ProfileName")]
	public abstract class IfcProfileDef : BaseClassIfc
	{
		public IfcProfileTypeEnum ProfileType = IfcProfileTypeEnum.AREA;
		public string ProfileName;
		protected IfcProfileDef() { }
		protected IfcProfileDef(DatabaseIfc db, string name) : base(db) { ProfileName = name; }
	}
	[Step("OuterCurve")]
	public class IfcArbitraryClosedProfileDef : IfcProfileDef
	{
		public IfcCurve OuterCurve;
		internal IfcArbitraryClosedProfileDef() { }
		public IfcArbitraryClosedProfileDef(string name, IfcCurve outer) : base(outer.mDays, name) { OuterCurve = outer; }
	}
	[Step("InnerCurves")]
	public class IfcArbitraryProfileDefWithVoids : IfcArbitraryClosedProfileDef
	{
		public List<IfcCurve> InnerCurves = new List<IfcCurve>();
		internal IfcArbitraryProfileDefWithVoids() { }
		public IfcArbitraryProfileDefWithVoids(string name, IfcCurve outer, IEnumerable<IfcCurve> inner) : base(name, outer) { InnerCurves.AddRange(inner); }
	}
	[Step] public abstract class IfcSolidModel : IfcGeometricRepresentationItem { protected IfcSolidModel() { } protected IfcSolidModel(DatabaseIfc db) : base(db) { } }
	[Step("SweptArea,Position")]
	public abstract class IfcSweptAreaSolid : IfcSolidModel
	{
		public IfcProfileDef SweptArea;
		public IfcAxis2Placement3D Position;
		protected IfcSweptAreaSolid() { }
		protected IfcSweptAreaSolid(IfcProfileDef profile, IfcAxis2Placement3D position) : base(profile.mDays) { SweptArea = profile; Position = position; }
	}
	[Step("ExtrudedDirection,Depth")]
	public class IfcExtrudedAreaSolid : IfcSweptAreaSolid
	{
		public IfcDirection ExtrudedDirection;
		public double Depth;
		internal IfcExtrudedAreaSolid() { }
		public IfcExtrudedAreaSolid(IfcProfileDef profile, IfcAxis2Placement3D position, IfcDirection direction, double depth) : base(profile, position) { ExtrudedDirection = direction; Depth = depth; }
		/// <summary>The extrusion of a planar face's loops along its normal: the profile in the face's
		/// plane moved by offset along the normal.</summary>
		internal static IfcExtrudedAreaSolid FromFace(DatabaseIfc db, BrepFace f, double offset, double depth)
		{
			var loops = IfcConnectedFaceSet.Loops(f);
			if (loops.Count == 0 || !f.TryGetPlane(out Plane pl, db.Tolerance)) return null;
			pl.Origin = pl.Origin + offset * pl.ZAxis;
			Func<List<Point3d>, IfcCurve> crv = l =>
			{
				var pts = l.Select(p => { var d = p - pl.Origin; return new IfcCartesianPoint(db, d * pl.XAxis, d * pl.YAxis); }).ToList();
				pts.Add(pts[0]); return new IfcPolyline(pts);
			};
			IfcProfileDef pd = loops.Count == 1 ? new IfcArbitraryClosedProfileDef(null, crv(loops[0])) : new IfcArbitraryProfileDefWithVoids(null, crv(loops[0]), loops.Skip(1).Select(crv));
			return new IfcExtrudedAreaSolid(pd, new IfcAxis2Placement3D(db, pl), new IfcDirection(db, Vector3d.ZAxis), depth);
		}
	}

	public static class IfcGeometryExtensions
	{
		/// <summary>Points along the curve at equal parameter steps, about maxLength apart, from its
		/// start to its end.</summary>
		public static Polyline CreateInscribedPolyline(this PolyCurve curve, double maxLength, double tolerance, double minLength, double maxAngle)
		{
			if (curve == null) return null;
			var d = curve.Domain; int n = Math.Max(1, (int)Math.Ceiling(curve.GetLength() / Math.Max(maxLength, 1e-9)));
			var p = new Polyline();
			for (int i = 0; i <= n; i++) p.Add(curve.PointAt(d.T0 + (d.T1 - d.T0) * i / n));
			return p;
		}
	}
}
