// Stand-in for RhinoCommon's Rhino.Geometry.Brep, BrepFace, BrepEdge, their lists (Rhino.Geometry.
// Collections) and AreaMassProperties. A brep here is polyhedral: every face is planar, bounded by
// an outer polygon and hole polygons, and curved input is followed by its sampled polyline.
// Splitting is by a planar cutter only, and a four-corner face that is not planar becomes two
// triangles; general NURBS surfaces, trims and booleans are not rebuilt.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Rhino.Geometry.Collections;

namespace Rhino.Geometry
{
    public class Brep : GeometryBase
    {
        internal readonly List<BrepFace> m_faces = new List<BrepFace>();
        BrepEdgeList m_edges;

        public BrepFaceList Faces { get { return new BrepFaceList(this); } }
        public BrepEdgeList Edges { get { return m_edges ?? (m_edges = new BrepEdgeList(this)); } }
        internal void Changed() { m_edges = null; for (int i = 0; i < m_faces.Count; i++) { m_faces[i].m_brep = this; m_faces[i].FaceIndex = i; } }

        internal bool AddFace(IList<IList<Point3d>> loops)
        {
            var f = BrepFace.Create(loops);
            if (f == null) return false;
            m_faces.Add(f);
            Changed();
            return true;
        }
        internal void AddFaces(Brep other) { foreach (var f in other.m_faces) m_faces.Add(f.Copy()); Changed(); }
        internal static Brep FromFaces(IEnumerable<IList<IList<Point3d>>> faces)
        {
            var b = new Brep();
            foreach (var f in faces) b.AddFace(f);
            return b.m_faces.Count > 0 ? b : null;
        }

        /// <summary>
        /// Any brep with at least one face counts as valid in this stub, unlike RhinoCommon, whose
        /// IsValid also checks the brep's topology and geometry.
        /// </summary>
        public override bool IsValid { get { return m_faces.Count > 0; } }
        internal bool IsSolid { get { return m_faces.Count > 0 && Edges.All(e => e.m_faces.Count == 2); } }

        /// <summary>From the signed volume of a closed brep; None when it is open.</summary>
        public BrepSolidOrientation SolidOrientation
        {
            get
            {
                if (!IsSolid) return BrepSolidOrientation.None;
                double v = SignedVolume();
                return v > 0 ? BrepSolidOrientation.Outward : v < 0 ? BrepSolidOrientation.Inward : BrepSolidOrientation.Unknown;
            }
        }
        internal double SignedVolume()
        {
            double v = 0;
            foreach (var f in m_faces)
            {
                double a = 0; var m = new Vector3d();
                foreach (var loop in f.m_loops) Polygon.Moments(loop, f.m_plane.ZAxis, ref a, ref m);
                v += (m * f.m_plane.ZAxis) / 3.0;
            }
            return v;
        }

        public void Flip() { foreach (var f in m_faces) f.Flip(); Changed(); }

        // Turns faces so that neighbours run each shared edge in opposite directions, then makes a
        // closed brep face outward.
        internal void Orient()
        {
            var done = new bool[m_faces.Count];
            for (int s = 0; s < m_faces.Count; s++)
            {
                if (done[s]) continue;
                done[s] = true;
                var queue = new Queue<int>(new[] { s });
                while (queue.Count > 0)
                {
                    int f = queue.Dequeue();
                    foreach (var e in Edges.Where(e => e.m_faces.Contains(f)))
                        foreach (int g in e.m_faces.Where(g => !done[g]))
                        {
                            if (m_faces[f].Runs(e.Line.From, e.Line.To) == m_faces[g].Runs(e.Line.From, e.Line.To)) { m_faces[g].Flip(); }
                            done[g] = true;
                            queue.Enqueue(g);
                        }
                }
            }
            Changed();
            if (SolidOrientation == BrepSolidOrientation.Inward) Flip();
        }

        public Brep DuplicateBrep() { var b = new Brep(); b.AddFaces(this); return b; }
        public override GeometryBase Duplicate() { return DuplicateBrep(); }
        public override bool Transform(Transform xform) { foreach (var f in m_faces) f.Transform(xform); Changed(); return true; }
        internal override IEnumerable<Point3d> BoxPoints() { return m_faces.SelectMany(f => f.m_loops.SelectMany(l => l)); }

        /// <summary>Adds the surface's faces to this brep (the callers use it to gather surfaces).</summary>
        public int AddSurface(Surface surface)
        {
            // This returns the face count from before the call, which is the index of the first
            // face added. It returns that count even when the surface gave no brep and nothing was
            // added. RhinoCommon's AddSurface only puts the surface in the brep's surface list and
            // returns its index there, or -1 when the input is not acceptable.
            int n = m_faces.Count;
            var b = surface.ToBrep();
            if (b != null) AddFaces(b);
            return n;
        }
        public static Brep CreateFromSurface(Surface surface) { return surface == null ? null : surface.ToBrep(); }

        public static Brep CreateFromCornerPoints(Point3d a, Point3d b, Point3d c, double tolerance)
        {
            // The tolerance is not used in this stub.
            return FromFaces(new[] { Loops(new[] { a, b, c }) });
        }
        /// <summary>One planar face, or two triangles (a,b,c) and (a,c,d) when the corners are not planar.</summary>
        public static Brep CreateFromCornerPoints(Point3d a, Point3d b, Point3d c, Point3d d, double tolerance)
        {
            // RhinoCommon builds one four-sided face even from corners that are not planar; this
            // stub splits them into triangles only because of the plane test below.
            var n = Polygon.Normal(new[] { a, b, c, d });
            var pl = new Plane(a, n);
            if (Math.Abs(pl.DistanceTo(c)) <= tolerance && Math.Abs(pl.DistanceTo(b)) <= tolerance && Math.Abs(pl.DistanceTo(d)) <= tolerance)
                return FromFaces(new[] { Loops(new[] { a, b, c, d }) });
            var r = FromFaces(new[] { Loops(new[] { a, b, c }), Loops(new[] { a, c, d }) });
            if (r != null) r.Orient();
            return r;
        }
        static IList<IList<Point3d>> Loops(params IList<Point3d>[] loops) { return loops; }

        public static Brep[] CreatePlanarBreps(Curve inputLoop) { return CreatePlanarBreps(new[] { inputLoop }, RhinoMath.SqrtEpsilon); }
        public static Brep[] CreatePlanarBreps(Curve inputLoop, double tolerance) { return CreatePlanarBreps(new[] { inputLoop }, tolerance); }
        public static Brep[] CreatePlanarBreps(IEnumerable<Curve> inputLoops) { return CreatePlanarBreps(inputLoops, RhinoMath.SqrtEpsilon); }
        /// <summary>Closed planar curves become faces; a curve inside a larger coplanar one is its hole.
        /// Open or non-planar curves are skipped; null when nothing is left.</summary>
        public static Brep[] CreatePlanarBreps(IEnumerable<Curve> inputLoops, double tolerance)
        {
            var loops = new List<Tuple<Plane, Point3d[]>>();
            foreach (Curve c in inputLoops)
            {
                Plane pl;
                if (c == null || !(c.IsClosed || c.PointAtStart.DistanceTo(c.PointAtEnd) <= tolerance) || !c.TryGetPlane(out pl, Math.Max(tolerance, 1e-9))) continue;
                var pts = c.SamplePoints().ToList();
                pts.RemoveAt(pts.Count - 1);
                if (pts.Count >= 3) loops.Add(Tuple.Create(pl, pts.ToArray()));
            }
            loops = loops.OrderByDescending(l => Polygon.Area(l.Item2)).ToList();
            var faces = new List<List<IList<Point3d>>>();
            var planes = new List<Plane>();
            foreach (var l in loops)
            {
                int owner = -1;
                for (int i = 0; i < faces.Count && owner < 0; i++)
                {
                    Plane pl = planes[i];
                    bool coplanar = l.Item2.All(p => Math.Abs(pl.DistanceTo(p)) <= Math.Max(tolerance, 1e-9));
                    if (coplanar && Polygon.Inside(pl, faces[i][0], l.Item2[0]) && !faces[i].Skip(1).Any(h => Polygon.Inside(pl, h, l.Item2[0]))) owner = i;
                }
                if (owner >= 0) faces[owner].Add(l.Item2);
                else { faces.Add(new List<IList<Point3d>> { l.Item2 }); planes.Add(new Plane(l.Item2[0], Polygon.Normal(l.Item2))); }
            }
            var breps = faces.Select(f => FromFaces(new[] { f })).Where(b => b != null).ToArray();
            return breps.Length > 0 ? breps : null;
        }

        /// <summary>Breps sharing an edge (end points within tolerance) are joined into one.</summary>
        public static Brep[] JoinBreps(IEnumerable<Brep> brepsToJoin, double tolerance)
        {
            // Breps fall into one group as soon as any edge of one matches any edge of another
            // within tolerance, interior edges included, unlike RhinoCommon, which joins only
            // along naked edges.
            var list = brepsToJoin.Where(b => b != null).ToList();
            var group = Enumerable.Range(0, list.Count).ToArray();
            Func<int, int> root = null;
            root = i => group[i] == i ? i : (group[i] = root(group[i]));
            for (int i = 0; i < list.Count; i++)
                for (int j = i + 1; j < list.Count; j++)
                    if (list[i].Edges.Any(a => list[j].Edges.Any(b => a.SameAs(b.Line.From, b.Line.To, tolerance)))) group[root(j)] = root(i);
            var result = new List<Brep>();
            foreach (var g in Enumerable.Range(0, list.Count).GroupBy(root))
            {
                var b = new Brep();
                foreach (int i in g) b.AddFaces(list[i]);
                if (g.Count() > 1) b.Orient();
                result.Add(b);
            }
            return result.ToArray();
        }
        /// <summary>All faces in one brep, without joining.</summary>
        public static Brep MergeBreps(IEnumerable<Brep> brepsToMerge, double tolerance)
        {
            // The tolerance is not used in this stub.
            var b = new Brep();
            foreach (var x in brepsToMerge) if (x != null) b.AddFaces(x);
            return b.m_faces.Count > 0 ? b : null;
        }

        /// <summary>Ruled faces between consecutive sections (quads, or triangle pairs where a quad is
        /// not planar). Sections that are not polylines with equal counts are resampled at equal
        /// length steps; the loft type is not used; start and end points, when valid, close the ends
        /// with triangle fans.</summary>
        public static Brep[] CreateFromLoft(IEnumerable<Curve> curves, Point3d start, Point3d end, LoftType loftType, bool closed)
        {
            var cs = curves.Where(c => c != null).ToList();
            if (cs.Count < 1 || (cs.Count < 2 && !start.IsValid && !end.IsValid)) return new Brep[0];
            var secs = cs.Select(c => c.SamplePoints()).ToList();
            if (!cs.All(c => c.IsPolylineLike) || secs.Any(s => s.Length != secs[0].Length))
            {
                int n = secs.Max(s => s.Length);
                secs = cs.Select(c => Enumerable.Range(0, n).Select(i => c.PointAtNormalizedLength((double)i / (n - 1))).ToArray()).ToList();
            }
            var faces = new List<IList<IList<Point3d>>>();
            Action<Point3d[]> add = q =>
            {
                var distinct = q.Where((p, i) => p.DistanceTo(q[(i + 1) % q.Length]) > 1e-12).ToArray();
                if (distinct.Length < 3) return;
                var pl = new Plane(distinct[0], Polygon.Normal(distinct));
                if (distinct.Length == 3 || distinct.All(p => Math.Abs(pl.DistanceTo(p)) <= 1e-9 * (1 + distinct[0].DistanceTo(distinct[2])))) faces.Add(Loops(distinct));
                else { faces.Add(Loops(new[] { q[0], q[1], q[2] })); faces.Add(Loops(new[] { q[0], q[2], q[3] })); }
            };
            int count = closed ? secs.Count : secs.Count - 1;
            for (int k = 0; k < count; k++)
            {
                Point3d[] a = secs[k], b = secs[(k + 1) % secs.Count];
                for (int i = 0; i + 1 < a.Length; i++) add(new[] { a[i], a[i + 1], b[i + 1], b[i] });
            }
            if (start.IsValid) for (int i = 0; i + 1 < secs[0].Length; i++) add(new[] { start, secs[0][i + 1], secs[0][i] });
            if (end.IsValid) { var l = secs[secs.Count - 1]; for (int i = 0; i + 1 < l.Length; i++) add(new[] { end, l[i], l[i + 1] }); }
            var r = FromFaces(faces);
            if (r == null) return new Brep[0];
            r.Orient();
            return new[] { r };
        }

        /// <summary>Splits by the plane of the cutter's first face: [part below the plane, part above]
        /// (below = against the face normal); empty when the plane misses the brep. The pieces are
        /// open where they were cut.</summary>
        public Brep[] Split(Brep cutter, double intersectionTolerance)
        {
            if (cutter == null || cutter.m_faces.Count == 0) return new Brep[0];
            // Only the plane of the cutter's first face is used, as an infinite plane. Its outline
            // and any further cutter faces are ignored, so parts of this brep beyond the cutter's
            // edges are cut as well, unlike RhinoCommon, where only the cutter's actual surface
            // cuts. Whenever a cut happens, the result has exactly two breps.
            Plane pl = cutter.m_faces[0].m_plane;
            var pts = BoxPoints().ToList();
            if (!pts.Any(p => pl.DistanceTo(p) > intersectionTolerance) || !pts.Any(p => pl.DistanceTo(p) < -intersectionTolerance)) return new Brep[0];
            var pieces = new List<Brep>();
            foreach (int sign in new[] { -1, 1 })
            {
                var b = new Brep();
                foreach (var f in m_faces)
                {
                    var loops = f.m_loops.Select(l => (IList<Point3d>)Polygon.Clip(l, pl, sign)).Where(l => l.Count >= 3).ToList();
                    if (loops.Count > 0 && Polygon.Area(loops[0]) > 1e-14) b.AddFace(loops);
                }
                pieces.Add(b);
            }
            return pieces.ToArray();
        }

        /// <summary>Closes naked edge loops that are planar with planar faces; null when a loop is
        /// open or not planar.</summary>
        public Brep CapPlanarHoles(double tolerance)
        {
            var naked = Edges.Where(e => e.m_faces.Count == 1).Select(e => (Curve)new LineCurve(e.Line)).ToList();
            if (naked.Count == 0) return null;
            var loops = Curve.JoinCurves(naked, tolerance);
            var caps = CreatePlanarBreps(loops, tolerance);
            if (caps == null || caps.Sum(c => c.m_faces.Sum(f => f.m_loops.Count)) != loops.Length) return null;
            var r = DuplicateBrep();
            foreach (var c in caps) r.AddFaces(c);
            r.Orient();
            return r;
        }

        /// <summary>Closest point over the faces, with the face index, its plane parameters and normal;
        /// false when farther than maximumDistance (when that is positive).</summary>
        public bool ClosestPoint(Point3d testPoint, out Point3d closestPoint, out ComponentIndex ci, out double s, out double t, double maximumDistance, out Vector3d normal)
        {
            closestPoint = Point3d.Unset; ci = ComponentIndex.Unset; s = t = 0; normal = Vector3d.Unset;
            double best = double.MaxValue;
            foreach (var f in m_faces)
            {
                Point3d q = f.ClosestPoint(testPoint);
                double d = q.DistanceTo(testPoint);
                if (d >= best) continue;
                best = d; closestPoint = q; normal = f.m_plane.ZAxis;
                // The closest point is always reported as lying on a face, even when it is on a
                // loop's boundary, unlike RhinoCommon, which gives an edge or vertex index in that
                // case.
                ci = new ComponentIndex(ComponentIndexType.BrepFace, f.FaceIndex);
                f.m_plane.ClosestParameter(q, out s, out t);
            }
            return best < double.MaxValue && (maximumDistance <= 0 || best <= maximumDistance);
        }

    }

    public class BrepFace : Surface
    {
        internal List<Point3d[]> m_loops;
        internal Plane m_plane;
        internal Brep m_brep;
        BrepFace() { }

        // A face from its loops (outer first); closing points and repeats are dropped, holes are
        // turned against the outer loop. Null when degenerate.
        internal static BrepFace Create(IList<IList<Point3d>> loops)
        {
            var clean = new List<Point3d[]>();
            foreach (var l in loops)
            {
                var pts = l.Where((p, i) => p.DistanceTo(l[(i + 1) % l.Count]) > 1e-12).ToArray();
                if (pts.Length >= 3) clean.Add(pts);
            }
            if (clean.Count == 0) return null;
            Vector3d n = Polygon.Normal(clean[0]);
            if (n.IsTiny(1e-20)) return null;
            for (int i = 1; i < clean.Count; i++) if (Polygon.Normal(clean[i]) * n > 0) Array.Reverse(clean[i]);
            return new BrepFace { m_loops = clean, m_plane = new Plane(clean[0][0], n) };
        }
        internal BrepFace Copy() { return new BrepFace { m_loops = m_loops.Select(l => (Point3d[])l.Clone()).ToList(), m_plane = m_plane }; }
        internal void Flip() { foreach (var l in m_loops) Array.Reverse(l); m_plane = new Plane(m_plane.Origin, -m_plane.ZAxis); }
        // Whether a loop runs from a to b (rather than b to a).
        internal bool Runs(Point3d a, Point3d b)
        {
            double tol = 1e-6 * (1 + a.DistanceTo(b));
            return m_loops.Any(l => l.Where((p, i) => p.DistanceTo(a) <= tol && l[(i + 1) % l.Length].DistanceTo(b) <= tol).Any());
        }
        internal Point3d ClosestPoint(Point3d p)
        {
            Point3d q = m_plane.ClosestPoint(p);
            if (Polygon.Inside(m_plane, m_loops[0], q) && !m_loops.Skip(1).Any(h => Polygon.Inside(m_plane, h, q))) return q;
            return m_loops.Select(l => Polygon.ClosestOnLoop(l, p)).OrderBy(x => x.DistanceTo(p)).First();
        }

        internal int FaceIndex { get; set; }
        /// <summary>Indices into Brep.Edges of the edges bounding this face.</summary>
        public int[] AdjacentEdges() { return m_brep == null ? new int[0] : m_brep.Edges.Where(e => e.m_faces.Contains(FaceIndex)).Select(e => e.EdgeIndex).ToArray(); }
        public override Brep ToBrep() { var b = new Brep(); b.m_faces.Add(Copy()); b.Changed(); return b; }

        public override Interval Domain(int direction)
        {
            var c = m_loops[0].Select(p => { double u, v; m_plane.ClosestParameter(p, out u, out v); return direction == 0 ? u : v; }).ToList();
            return new Interval(c.Min(), c.Max());
        }
        public override Point3d PointAt(double u, double v) { return m_plane.PointAt(u, v); }
        public override Vector3d NormalAt(double u, double v) { return m_plane.ZAxis; }
        public override bool TryGetPlane(out Plane plane, double tolerance) { plane = m_plane; return true; }
        public override bool Transform(Transform xform)
        {
            foreach (var l in m_loops) for (int i = 0; i < l.Length; i++) l[i] = xform * l[i];
            m_plane = new Plane(m_loops[0][0], Polygon.Normal(m_loops[0]));
            return true;
        }
        public override GeometryBase Duplicate() { return Copy(); }
        internal override IEnumerable<Point3d> BoxPoints() { return m_loops.SelectMany(l => l); }
    }

    /// <summary>An edge is a straight segment shared by the faces whose loops run along it.</summary>
    public class BrepEdge : LineCurve
    {
        internal readonly List<int> m_faces = new List<int>();
        internal BrepEdge(Line line, int index) : base(line) { EdgeIndex = index; }
        internal int EdgeIndex { get; private set; }
        internal bool SameAs(Point3d a, Point3d b, double tol)
        {
            return (Line.From.DistanceTo(a) <= tol && Line.To.DistanceTo(b) <= tol) || (Line.From.DistanceTo(b) <= tol && Line.To.DistanceTo(a) <= tol);
        }
    }
}

namespace Rhino.Geometry.Collections
{
    public class BrepFaceList : IEnumerable<BrepFace>
    {
        readonly Brep m_brep;
        internal BrepFaceList(Brep brep) { m_brep = brep; }
        public int Count { get { return m_brep.m_faces.Count; } }
        public BrepFace this[int index] { get { return m_brep.m_faces[index]; } }
        /// <summary>Faces are already bounded by their loops: nothing to shrink.</summary>
        public bool ShrinkFaces() { return true; }
        /// <summary>Faces are planar: there are no kinks to split at.</summary>
        public bool SplitKinkyFaces() { return true; }
        public IEnumerator<BrepFace> GetEnumerator() { return m_brep.m_faces.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public class BrepEdgeList : IEnumerable<BrepEdge>
    {
        readonly List<BrepEdge> m_edges = new List<BrepEdge>();
        internal BrepEdgeList(Brep brep)
        {
            var box = brep.GetBoundingBox(false);
            double tol = 1e-9 * (1 + (box.IsValid ? box.Diagonal.Length : 0)), cell = 1e3 * tol;
            // Edges are found by their midpoints in a grid of cells (and the neighbouring cells).
            var grid = new Dictionary<Tuple<long, long, long>, List<BrepEdge>>();
            Func<Point3d, int, int, int, Tuple<long, long, long>> key = (m, i, j, k) =>
                Tuple.Create((long)Math.Floor(m.X / cell) + i, (long)Math.Floor(m.Y / cell) + j, (long)Math.Floor(m.Z / cell) + k);
            foreach (var f in brep.m_faces)
                foreach (var l in f.m_loops)
                    for (int n = 0; n < l.Length; n++)
                    {
                        Point3d a = l[n], b = l[(n + 1) % l.Length], m = 0.5 * (a + b);
                        BrepEdge e = null;
                        for (int i = -1; i <= 1 && e == null; i++)
                            for (int j = -1; j <= 1 && e == null; j++)
                                for (int k = -1; k <= 1 && e == null; k++)
                                {
                                    List<BrepEdge> list;
                                    if (grid.TryGetValue(key(m, i, j, k), out list)) e = list.FirstOrDefault(x => x.SameAs(a, b, tol));
                                }
                        if (e == null)
                        {
                            m_edges.Add(e = new BrepEdge(new Line(a, b), m_edges.Count));
                            List<BrepEdge> list;
                            if (!grid.TryGetValue(key(m, 0, 0, 0), out list)) grid[key(m, 0, 0, 0)] = list = new List<BrepEdge>();
                            list.Add(e);
                        }
                        if (!e.m_faces.Contains(f.FaceIndex)) e.m_faces.Add(f.FaceIndex);
                    }
        }
        public int Count { get { return m_edges.Count; } }
        public BrepEdge this[int index] { get { return m_edges[index]; } }
        public IEnumerator<BrepEdge> GetEnumerator() { return m_edges.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }
}

namespace Rhino.Geometry
{
    /// <summary>Area and centroid of planar faces (a brep's faces, or the region a closed planar
    /// curve bounds, taken along its sampled polyline), computed exactly for polygons.</summary>
    public class AreaMassProperties
    {
        AreaMassProperties(double area, Point3d centroid) { Area = area; Centroid = centroid; }
        public double Area { get; private set; }
        public Point3d Centroid { get; private set; }

        public static AreaMassProperties Compute(Brep brep)
        {
            if (brep == null || brep.m_faces.Count == 0) return null;
            double area = 0; var m = new Vector3d();
            foreach (var f in brep.m_faces)
            {
                double a = 0; var fm = new Vector3d();
                foreach (var l in f.m_loops) Polygon.Moments(l, f.m_plane.ZAxis, ref a, ref fm);
                area += a; m += fm;
            }
            return area > 0 ? new AreaMassProperties(area, (Point3d)(m / area)) : null;
        }
        public static AreaMassProperties Compute(Curve closedPlanarCurve)
        {
            Plane pl;
            if (closedPlanarCurve == null || !closedPlanarCurve.IsClosed || !closedPlanarCurve.TryGetPlane(out pl, RhinoMath.SqrtEpsilon)) return null;
            var pts = closedPlanarCurve.SamplePoints();
            double a = 0; var m = new Vector3d();
            Vector3d n = Polygon.Normal(pts); n.Unitize();
            Polygon.Moments(pts, n, ref a, ref m);
            return a > 0 ? new AreaMassProperties(a, (Point3d)(m / a)) : null;
        }
    }
}
