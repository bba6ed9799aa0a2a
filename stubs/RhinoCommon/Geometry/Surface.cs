// Stand-in for RhinoCommon's surfaces: Rhino.Geometry.Surface, PlaneSurface, SumSurface (what
// Surface.CreateExtrusion makes) and Extrusion. Each turns into a polyhedral Brep (see Brep.cs):
// curved profiles are followed by their sampled polylines.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Rhino.Geometry
{
    public abstract class Surface : GeometryBase
    {
        public abstract Interval Domain(int direction);
        public abstract Point3d PointAt(double u, double v);
        public abstract Vector3d NormalAt(double u, double v);
        public abstract Brep ToBrep();
        public virtual bool TryGetPlane(out Plane plane, double tolerance)
        {
            plane = Plane.Unset;
            var b = ToBrep();
            if (b == null || b.m_faces.Count == 0) return false;
            var pl = b.m_faces[0].m_plane;
            if (b.m_faces.Any(f => f.m_loops.Any(l => l.Any(p => Math.Abs(pl.DistanceTo(p)) > tolerance)))) return false;
            plane = pl;
            return true;
        }
        internal override IEnumerable<Point3d> BoxPoints() { var b = ToBrep(); return b == null ? new Point3d[0] : b.BoxPoints(); }

        /// <summary>The curve swept along the vector (u along the curve, v from 0 to 1 along the vector).</summary>
        public static Surface CreateExtrusion(Curve profileCurve, Vector3d direction)
        {
            return profileCurve == null || direction.IsTiny(0) ? null : new SumSurface(profileCurve.DuplicateCurve(), direction);
        }
    }

    public class PlaneSurface : Surface
    {
        public PlaneSurface(Plane plane, Interval xExtents, Interval yExtents) { Plane = plane; X = xExtents; Y = yExtents; }
        internal Plane Plane { get; private set; }
        internal Interval X { get; private set; }
        internal Interval Y { get; private set; }
        /// <summary>A rectangle on the plane covering the box's shadow on it, with a margin.</summary>
        public static PlaneSurface CreateThroughBox(Plane plane, BoundingBox box)
        {
            if (!plane.IsValid || !box.IsValid) return null;
            var uv = box.GetCorners().Select(c => { double u, v; plane.ClosestParameter(c, out u, out v); return new[] { u, v }; }).ToList();
            double m = 0.1 * box.Diagonal.Length + 1e-6;
            return new PlaneSurface(plane, new Interval(uv.Min(p => p[0]) - m, uv.Max(p => p[0]) + m), new Interval(uv.Min(p => p[1]) - m, uv.Max(p => p[1]) + m));
        }
        public override Interval Domain(int direction) { return direction == 0 ? X : Y; }
        public override Point3d PointAt(double u, double v) { return Plane.PointAt(u, v); }
        public override Vector3d NormalAt(double u, double v) { return Plane.ZAxis; }
        public override Brep ToBrep()
        {
            return Brep.FromFaces(new[] { new IList<Point3d>[] { new[] { PointAt(X.T0, Y.T0), PointAt(X.T1, Y.T0), PointAt(X.T1, Y.T1), PointAt(X.T0, Y.T1) } } });
        }
        public override bool TryGetPlane(out Plane plane, double tolerance) { plane = Plane; return true; }
        public override bool Transform(Transform xform)
        {
            // The surface is rebuilt here from three transformed corners, which differs from
            // RhinoCommon's PlaneSurface, whose plane is itself transformed. Afterwards the
            // plane's origin is the corner that was at (X.T0, Y.T0), and both extents restart at 0
            // with lengths measured between the moved corners. So Domain, PointAt and TryGetPlane
            // report this corner frame, not the moved original plane.
            Point3d o = xform * Plane.PointAt(X.T0, Y.T0), px = xform * Plane.PointAt(X.T1, Y.T0), py = xform * Plane.PointAt(X.T0, Y.T1);
            var pl = new Plane(o, px - o, py - o);
            X = new Interval(0, o.DistanceTo(px)); Y = new Interval(0, o.DistanceTo(py)); Plane = pl;
            return true;
        }
        public override GeometryBase Duplicate() { return new PlaneSurface(Plane, X, Y); }
    }

    public class SumSurface : Surface
    {
        readonly Curve m_curve; Vector3d m_dir;
        internal SumSurface(Curve curve, Vector3d direction) { m_curve = curve; m_dir = direction; }
        public override Interval Domain(int direction) { return direction == 0 ? m_curve.Domain : new Interval(0, 1); }
        public override Point3d PointAt(double u, double v) { return m_curve.PointAt(u) + m_dir * v; }
        public override Vector3d NormalAt(double u, double v) { var n = Vector3d.CrossProduct(m_curve.TangentAt(u), m_dir); n.Unitize(); return n; }
        /// <summary>One planar quad per sampled span of the curve.</summary>
        public override Brep ToBrep()
        {
            var p = m_curve.SamplePoints();
            var b = Brep.FromFaces(Enumerable.Range(0, p.Length - 1).Select(i => (IList<IList<Point3d>>)new IList<Point3d>[] { new[] { p[i], p[i + 1], p[i + 1] + m_dir, p[i] + m_dir } }));
            if (b != null) b.Orient();
            return b;
        }
        public override bool Transform(Transform xform) { m_curve.Transform(xform); m_dir.Transform(xform); return true; }
        public override GeometryBase Duplicate() { return new SumSurface(m_curve.DuplicateCurve(), m_dir); }
    }

    /// <summary>A straight extrusion of planar profiles drawn in the XY plane of the profile frame:
    /// the frame sits at the path start with Z along the path and Y towards the up vector. Mitre
    /// normals are taken as world directions of the end planes through the path ends.</summary>
    public class Extrusion : Surface
    {
        Point3d m_start = Point3d.Unset, m_end = Point3d.Unset;
        Vector3d m_up;
        readonly List<Curve> m_profiles = new List<Curve>();
        bool m_capped;

        public Extrusion() { MiterPlaneNormalAtStart = MiterPlaneNormalAtEnd = Vector3d.Unset; }
        public Vector3d MiterPlaneNormalAtStart { get; set; }
        public Vector3d MiterPlaneNormalAtEnd { get; set; }

        public bool SetPathAndUp(Point3d a, Point3d b, Vector3d up) { m_start = a; m_end = b; m_up = up; return a.IsValid && b.IsValid && a != b; }
        public bool SetOuterProfile(Curve outerProfile, bool cap)
        {
            if (outerProfile == null) return false;
            m_profiles.Clear(); m_profiles.Add(outerProfile.DuplicateCurve()); m_capped = cap;
            return true;
        }
        public bool AddInnerProfile(Curve innerProfile)
        {
            if (innerProfile == null || m_profiles.Count == 0 || !innerProfile.IsClosed) return false;
            m_profiles.Add(innerProfile.DuplicateCurve());
            return true;
        }
        public override bool IsValid { get { return m_start.IsValid && m_end.IsValid && m_start != m_end && m_profiles.Count > 0 && ProfileFrame.IsValid; } }

        Plane ProfileFrame
        {
            get
            {
                Vector3d z = m_end - m_start, y = m_up - z * ((m_up * z) / z.SquareLength);
                return new Plane(m_start, Vector3d.CrossProduct(y, z), y);
            }
        }
        // A profile point on the plane through the path end 'at' with normal n (or the plain end).
        Point3d OnEnd(Point3d p, Point3d at, Vector3d n)
        {
            Vector3d d = m_end - m_start;
            if (!n.IsValid || Math.Abs(n * d) < 1e-12) return p + (at - m_start);
            return p + d * (((at - p) * n) / (d * n));
        }

        public override Interval Domain(int direction) { return direction == 0 ? m_profiles[0].Domain : new Interval(0, m_start.DistanceTo(m_end)); }
        public override Point3d PointAt(double u, double v)
        {
            var d = m_end - m_start; d.Unitize();
            return Geometry.Transform.ChangeBasis(ProfileFrame, Plane.WorldXY) * m_profiles[0].PointAt(u) + d * v;
        }
        public override Vector3d NormalAt(double u, double v)
        {
            Vector3d t = m_profiles[0].TangentAt(u);
            t.Transform(Geometry.Transform.ChangeBasis(ProfileFrame, Plane.WorldXY));
            var n = Vector3d.CrossProduct(t, m_end - m_start); n.Unitize(); return n;
        }

        /// <summary>Side faces along every profile span, end faces with holes when capped.</summary>
        public override Brep ToBrep()
        {
            if (!IsValid) return null;
            var xf = Geometry.Transform.ChangeBasis(ProfileFrame, Plane.WorldXY);
            var starts = new List<Point3d[]>(); var ends = new List<Point3d[]>();
            foreach (Curve c in m_profiles)
            {
                var p = c.SamplePoints().Select(q => xf * new Point3d(q.X, q.Y, 0)).ToArray();
                starts.Add(p.Select(q => OnEnd(q, m_start, MiterPlaneNormalAtStart)).ToArray());
                ends.Add(p.Select(q => OnEnd(q, m_end, MiterPlaneNormalAtEnd)).ToArray());
            }
            var faces = new List<IList<IList<Point3d>>>();
            for (int k = 0; k < starts.Count; k++)
                for (int i = 0; i + 1 < starts[k].Length; i++)
                    faces.Add(new IList<Point3d>[] { new[] { starts[k][i], starts[k][i + 1], ends[k][i + 1], ends[k][i] } });
            if (m_capped && m_profiles[0].IsClosed)
            {
                faces.Add(starts.Select(l => (IList<Point3d>)l.Take(l.Length - 1).ToArray()).ToList());
                faces.Add(ends.Select(l => (IList<Point3d>)l.Take(l.Length - 1).ToArray()).ToList());
            }
            var b = Brep.FromFaces(faces);
            if (b != null) b.Orient();
            return b;
        }

        public override bool Transform(Transform xform)
        {
            // The profiles stay in their own frame; the path and up vector move.
            Point3d upPoint = xform * (m_start + m_up);
            m_start = xform * m_start; m_end = xform * m_end; m_up = upPoint - m_start;
            if (MiterPlaneNormalAtStart.IsValid) { var v = MiterPlaneNormalAtStart; v.Transform(xform); MiterPlaneNormalAtStart = v; }
            if (MiterPlaneNormalAtEnd.IsValid) { var v = MiterPlaneNormalAtEnd; v.Transform(xform); MiterPlaneNormalAtEnd = v; }
            return true;
        }
        public override GeometryBase Duplicate()
        {
            var e = new Extrusion { m_start = m_start, m_end = m_end, m_up = m_up, m_capped = m_capped, MiterPlaneNormalAtStart = MiterPlaneNormalAtStart, MiterPlaneNormalAtEnd = MiterPlaneNormalAtEnd };
            e.m_profiles.AddRange(m_profiles.Select(c => c.DuplicateCurve()));
            return e;
        }
    }
}
