// Stand-in for RhinoCommon's curve types Rhino.Geometry.LineCurve, PolylineCurve, ArcCurve,
// PolyCurve and NurbsCurve, evaluated exactly.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Rhino.Geometry
{
    /// <summary>A line as a curve; its domain is [0,1] (PointAt(0.5) is the midpoint, as the callers use it).</summary>
    public class LineCurve : Curve
    {
        /// <summary>
        /// Evaluates lines, polylines, arcs, segment chains and B-splines; each type supplies its
        /// own Domain, PointAt and SampleParameters for the shared Curve code to sample. PolyCurve
        /// holds copies of its segments, flattening any PolyCurve appended to it, and maps a global
        /// parameter to a segment by laying the segments' domains end to end. Its samples are each
        /// segment's samples shifted by the domains before it, with repeats at the joins dropped.
        /// NurbsCurve's Domain and the de Boor loop in PointAt work from knot index degree minus
        /// one; they clamp t to the domain and out-of-range knot indices to the array.
        /// </summary>
        public LineCurve(Line line) { Line = line; }
        public LineCurve(Point3d from, Point3d to) : this(new Line(from, to)) { }
        public Line Line { get; set; }
        public override Interval Domain { get { return new Interval(0, 1); } }
        public override Point3d PointAt(double t) { return Line.PointAt(t); }
        public override Vector3d TangentAt(double t) { return Line.UnitTangent; }
        public override double GetLength() { return Line.Length; }
        public override bool Reverse() { var l = Line; l.Flip(); Line = l; return true; }
        internal override double[] SampleParameters() { return new[] { 0.0, 1.0 }; }
        internal override bool IsPolylineLike { get { return true; } }
        public override bool Transform(Transform xform) { var l = Line; l.Transform(xform); Line = l; return true; }
        public override GeometryBase Duplicate() { return new LineCurve(Line); }
        public override bool SetEndPoint(Point3d point) { Line = new Line(Line.From, point); return true; }
    }

    /// <summary>A polyline as a curve; parameter i is vertex i.</summary>
    public class PolylineCurve : Curve
    {
        internal Polyline m_points;
        public PolylineCurve(IEnumerable<Point3d> points) { m_points = new Polyline(points); }
        public override Interval Domain { get { return new Interval(0, Math.Max(1, m_points.Count - 1)); } }
        public override Point3d PointAt(double t) { return m_points.PointAt(t); }
        public override Vector3d TangentAt(double t)
        {
            int i = Math.Max(0, Math.Min(m_points.SegmentCount - 1, (int)Math.Floor(t)));
            // At a vertex the tangent of the segment that starts there (of the last one at the end).
            return m_points.SegmentAt(i).UnitTangent;
        }
        public override double GetLength() { return m_points.Length; }
        public override bool Reverse() { m_points.Reverse(); return true; }
        internal override double[] SampleParameters() { return Enumerable.Range(0, m_points.Count).Select(i => (double)i).ToArray(); }
        internal override bool IsPolylineLike { get { return true; } }
        public override bool Transform(Transform xform) { m_points.Transform(xform); return true; }
        public override GeometryBase Duplicate() { return new PolylineCurve(m_points); }
        public override bool SetEndPoint(Point3d point) { m_points[m_points.Count - 1] = point; return true; }
    }

    /// <summary>An arc or circle as a curve; the parameter is the angle in radians.</summary>
    public class ArcCurve : Curve
    {
        public ArcCurve(Arc arc) { Arc = arc; }
        public ArcCurve(Circle circle) { Arc = new Arc(circle, 2 * Math.PI); }
        public Arc Arc { get; private set; }
        public override Interval Domain { get { return Arc.AngleDomain; } }
        public override Point3d PointAt(double t) { return Arc.PointAt(t); }
        public override Vector3d TangentAt(double t) { return Arc.TangentAt(t); }
        public override double GetLength() { return Arc.Length; }
        public override bool Reverse()
        {
            // Mirror the plane's Y axis so the same points run the other way.
            Arc a = Arc;
            Interval d = a.AngleDomain;
            var p = a.Plane;
            a.Plane = new Plane(p.Origin, p.XAxis, -p.YAxis);
            a.AngleDomain = new Interval(-d.T1, -d.T0);
            Arc = a;
            return true;
        }
        internal override double[] SampleParameters()
        {
            Interval d = Domain;
            int n = Math.Max(8, (int)Math.Ceiling(Math.Abs(d.Length) / (Math.PI / 64)));
            return Enumerable.Range(0, n + 1).Select(i => d.ParameterAt((double)i / n)).ToArray();
        }
        public override bool TryGetCircle(out Circle circle, double tolerance)
        {
            circle = new Circle(Arc.Plane, Arc.Radius);
            return Arc.IsCircle;
        }
        /// <summary>Similarity transforms keep the arc exact; other transforms scale its radius by
        /// the mapped start point (a non-uniform scale does not make an ellipse here).</summary>
        public override bool Transform(Transform xform) { var a = Arc; bool ok = a.Transform(xform); Arc = a; return ok; }
        public override GeometryBase Duplicate() { return new ArcCurve(Arc); }
    }

    /// <summary>Segments joined end to end; the domain is the segments' domains laid end to end.</summary>
    public class PolyCurve : Curve
    {
        readonly List<Curve> m_segments = new List<Curve>();
        public PolyCurve() { }
        public bool Append(Line line) { return Append(new LineCurve(line)); }
        public bool Append(Arc arc) { return Append(new ArcCurve(arc)); }
        /// <summary>
        /// This stub always returns true and does not move the new segment to meet the current end.
        /// RhinoCommon's Append matches the segment's start to the polycurve's end, and it fails
        /// when the polycurve is closed or when segments are present and the new curve is closed.
        /// </summary>
        public bool Append(Curve curve)
        {
            var pc = curve as PolyCurve;
            if (pc != null) { foreach (Curve c in pc.m_segments) m_segments.Add(c.DuplicateCurve()); }
            else m_segments.Add(curve.DuplicateCurve());
            return true;
        }
        public PolyCurve DuplicatePolyCurve() { return (PolyCurve)Duplicate(); }
        public int SegmentCount { get { return m_segments.Count; } }
        public Curve SegmentCurve(int index) { return m_segments[index]; }
        public override Interval Domain { get { return new Interval(0, m_segments.Sum(c => c.Domain.Length)); } }
        // Maps t to (segment, parameter on it).
        Curve Locate(ref double t)
        {
            double run = 0;
            for (int i = 0; i < m_segments.Count; i++)
            {
                Interval d = m_segments[i].Domain;
                if (t <= run + d.Length || i == m_segments.Count - 1) { t = d.T0 + (t - run); return m_segments[i]; }
                run += d.Length;
            }
            return null;
        }
        public override Point3d PointAt(double t) { Curve c = Locate(ref t); return c == null ? Point3d.Unset : c.PointAt(t); }
        public override Vector3d TangentAt(double t) { Curve c = Locate(ref t); return c == null ? Vector3d.Unset : c.TangentAt(t); }
        public override double GetLength() { return m_segments.Sum(c => c.GetLength()); }
        public override bool Reverse()
        {
            m_segments.Reverse();
            foreach (Curve c in m_segments) c.Reverse();
            return true;
        }
        internal override double[] SampleParameters()
        {
            var r = new List<double>();
            double run = 0;
            foreach (Curve c in m_segments)
            {
                Interval d = c.Domain;
                foreach (double t in c.SampleParameters())
                    if (r.Count == 0 || run + (t - d.T0) > r[r.Count - 1]) r.Add(run + (t - d.T0));
                run += d.Length;
            }
            return r.ToArray();
        }
        internal override bool IsPolylineLike { get { return m_segments.All(c => c.IsPolylineLike); } }
        public override bool Transform(Transform xform) { return m_segments.All(c => c.Transform(xform)); }
        public override GeometryBase Duplicate() { var p = new PolyCurve(); foreach (Curve c in m_segments) p.Append(c); return p; }
        public override bool SetEndPoint(Point3d point) { return m_segments.Count > 0 && m_segments[m_segments.Count - 1].SetEndPoint(point); }
    }

    /// <summary>A non-rational B-spline (all weights 1) evaluated by de Boor's algorithm. Other
    /// curves converted with ToNurbsCurve become degree-1 curves through their samples.</summary>
    public class NurbsCurve : Curve
    {
        Point3d[] m_cv; double[] m_knots; int m_degree;
        NurbsCurve(int degree, Point3d[] cv, double[] knots) { m_degree = degree; m_cv = cv; m_knots = knots; }

        /// <summary>Uniform knots; clamped at the ends unless periodic (then the control polygon wraps).</summary>
        public static NurbsCurve Create(bool periodic, int degree, IEnumerable<Point3d> points)
        {
            var cv = points.ToList();
            if (cv.Count < 2 || degree < 1) return null;
            if (periodic)
            {
                if (cv.Count > 2 && cv[0] == cv[cv.Count - 1]) cv.RemoveAt(cv.Count - 1);
                cv.AddRange(cv.Take(degree).ToList());
                return new NurbsCurve(degree, cv.ToArray(), Enumerable.Range(0, cv.Count + degree - 1).Select(i => (double)i).ToArray());
            }
            degree = Math.Min(degree, cv.Count - 1);
            int spans = cv.Count - degree;
            var k = new List<double>();
            for (int i = 0; i < degree - 1; i++) k.Add(0);
            for (int i = 0; i <= spans; i++) k.Add(i);
            for (int i = 0; i < degree - 1; i++) k.Add(spans);
            return new NurbsCurve(degree, cv.ToArray(), k.ToArray());
        }
        internal static NurbsCurve CreateFromPoints(double[] t, Point3d[] p)
        {
            var k = t.Length == p.Length && t.Length > 1 ? t : Enumerable.Range(0, p.Length).Select(i => (double)i).ToArray();
            return new NurbsCurve(1, p, k);
        }

        // Knots are stored without the outer end knot, so the domain is [k[d-1], k[n-1]].
        public override Interval Domain { get { return new Interval(m_knots[m_degree - 1], m_knots[m_cv.Length - 1]); } }
        public override Point3d PointAt(double t)
        {
            int d = m_degree, n = m_cv.Length;
            Interval dom = Domain;
            t = RhinoMath.Clamp(t, dom.T0, dom.T1);
            int span = d - 1;
            while (span < n - 2 && t >= m_knots[span + 1]) span++;
            var pts = new Point3d[d + 1];
            for (int j = 0; j <= d; j++) pts[j] = m_cv[span - d + 1 + j];
            for (int r = 1; r <= d; r++)
                for (int j = d; j >= r; j--)
                {
                    int i = span - d + 1 + j;
                    double a0 = Knot(i - 1), a1 = Knot(i + d - r), a = a1 > a0 ? (t - a0) / (a1 - a0) : 0;
                    pts[j] = pts[j - 1] + (pts[j] - pts[j - 1]) * a;
                }
            return pts[d];
        }
        double Knot(int i) { return m_knots[Math.Max(0, Math.Min(m_knots.Length - 1, i))]; }
        public override bool Reverse()
        {
            Array.Reverse(m_cv);
            double a = m_knots[0], b = m_knots[m_knots.Length - 1];
            m_knots = m_knots.Select(k => a + b - k).Reverse().ToArray();
            return true;
        }
        internal override double[] SampleParameters()
        {
            var distinct = m_knots.Skip(m_degree - 1).Take(m_cv.Length - m_degree + 1).Distinct().ToArray();
            if (m_degree == 1) return distinct;
            var r = new List<double>();
            for (int i = 0; i + 1 < distinct.Length; i++)
                for (int j = 0; j < 32; j++) r.Add(distinct[i] + (distinct[i + 1] - distinct[i]) * j / 32.0);
            r.Add(distinct[distinct.Length - 1]);
            return r.ToArray();
        }
        internal override bool IsPolylineLike { get { return m_degree == 1; } }
        public override bool Transform(Transform xform) { for (int i = 0; i < m_cv.Length; i++) m_cv[i] = xform * m_cv[i]; return true; }
        public override GeometryBase Duplicate() { return new NurbsCurve(m_degree, (Point3d[])m_cv.Clone(), (double[])m_knots.Clone()); }
        public override NurbsCurve ToNurbsCurve() { return (NurbsCurve)Duplicate(); }
        public override bool SetEndPoint(Point3d point) { m_cv[m_cv.Length - 1] = point; return true; }
    }
}
