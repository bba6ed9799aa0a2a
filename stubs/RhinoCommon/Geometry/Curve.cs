// Stand-in for RhinoCommon's Rhino.Geometry.Curve. Each curve type gives its exact point
// evaluation and a list of sample parameters that follows its shape (the vertices for lines and
// polylines, fine steps for arcs and NURBS). Length, closest point, planarity, bounding box and
// joining work on that sampled polyline: exact for straight pieces, within about 3e-4 of the
// radius for arcs (splines are sampled 32 times per span).
using System;
using System.Collections.Generic;
using System.Linq;

namespace Rhino.Geometry
{
    public abstract class Curve : GeometryBase
    {
        public abstract Interval Domain { get; }
        public abstract Point3d PointAt(double t);
        public abstract bool Reverse();
        // Parameters whose points, joined by straight segments, follow the curve.
        internal abstract double[] SampleParameters();

        internal Point3d[] SamplePoints() { return SampleParameters().Select(PointAt).ToArray(); }
        internal override IEnumerable<Point3d> BoxPoints() { return SamplePoints(); }
        public Curve DuplicateCurve() { return (Curve)Duplicate(); }

        public Point3d PointAtStart { get { return PointAt(Domain.T0); } }
        public Point3d PointAtEnd { get { return PointAt(Domain.T1); } }
        public Vector3d TangentAtStart { get { return TangentAt(Domain.T0); } }
        public Vector3d TangentAtEnd { get { return TangentAt(Domain.T1); } }

        /// <summary>Unit tangent, by a central difference (one-sided at the ends).</summary>
        public virtual Vector3d TangentAt(double t)
        {
            Interval d = Domain;
            double h = 1e-7 * Math.Max(1.0, Math.Abs(d.Length));
            double a = Math.Max(d.Min, t - h), b = Math.Min(d.Max, t + h);
            Vector3d v = PointAt(b) - PointAt(a);
            v.Unitize();
            return v;
        }

        public virtual double GetLength()
        {
            var p = SamplePoints();
            double l = 0;
            for (int i = 1; i < p.Length; i++) l += p[i - 1].DistanceTo(p[i]);
            return l;
        }

        public bool IsClosed { get { return PointAtStart.DistanceTo(PointAtEnd) <= RhinoMath.SqrtEpsilon * Math.Max(1.0, GetLength()) && GetLength() > 0; } }
        public bool IsClosable(double tolerance) { return !IsClosed && PointAtStart.DistanceTo(PointAtEnd) <= tolerance && GetLength() > 2 * tolerance; }
        public override bool IsValid { get { return Domain.IsValid && SamplePoints().All(p => p.IsValid) && GetLength() > 0; } }

        /// <summary>Closest parameter: over the sampled polyline, then refined on the curve.</summary>
        public bool ClosestPoint(Point3d testPoint, out double t)
        {
            double[] ts = SampleParameters();
            Point3d[] ps = ts.Select(PointAt).ToArray();
            t = ts[0];
            double best = double.MaxValue;
            int bi = 0;
            for (int i = 0; i + 1 < ps.Length; i++)
            {
                var s = new Line(ps[i], ps[i + 1]);
                double f = RhinoMath.Clamp(s.ClosestParameter(testPoint), 0, 1), di = s.PointAt(f).DistanceTo(testPoint);
                if (di < best) { best = di; bi = i; t = ts[i] + f * (ts[i + 1] - ts[i]); }
            }
            if (ps.Length == 1 || IsPolylineLike) return true;
            // Golden-section search on the two sample spans around the best one.
            double lo = ts[Math.Max(0, bi - 1)], hi = ts[Math.Min(ts.Length - 1, bi + 2)];
            const double g = 0.6180339887498949;
            for (int k = 0; k < 60; k++)
            {
                double m1 = hi - g * (hi - lo), m2 = lo + g * (hi - lo);
                if (PointAt(m1).DistanceTo(testPoint) < PointAt(m2).DistanceTo(testPoint)) hi = m2; else lo = m1;
            }
            double tr = 0.5 * (lo + hi);
            if (PointAt(tr).DistanceTo(testPoint) < PointAt(t).DistanceTo(testPoint)) t = tr;
            return true;
        }
        public bool ClosestPoint(Point3d testPoint, out double t, double maximumDistance)
        {
            return ClosestPoint(testPoint, out t) && (maximumDistance <= 0 || PointAt(t).DistanceTo(testPoint) <= maximumDistance);
        }

        // Curve parameter at the given fraction of the length.
        internal bool NormalizedLengthParameter(double s, out double t)
        {
            double[] ts = SampleParameters();
            Point3d[] ps = ts.Select(PointAt).ToArray();
            double total = GetLength(), target = RhinoMath.Clamp(s, 0, 1) * total, run = 0;
            t = ts[ts.Length - 1];
            for (int i = 0; i + 1 < ps.Length; i++)
            {
                double l = ps[i].DistanceTo(ps[i + 1]);
                if (run + l >= target && l > 0) { t = ts[i] + (target - run) / l * (ts[i + 1] - ts[i]); return true; }
                run += l;
            }
            return total > 0;
        }
        public Point3d PointAtNormalizedLength(double length) { double t; return NormalizedLengthParameter(length, out t) ? PointAt(t) : Point3d.Unset; }

        internal virtual bool IsPolylineLike { get { return false; } }
        public virtual bool TryGetPolyline(out Polyline polyline)
        {
            polyline = IsPolylineLike ? new Polyline(SamplePoints()) : null;
            return polyline != null;
        }

        public bool IsLinear() { return IsLinear(RhinoMath.ZeroTolerance); }
        public bool IsLinear(double tolerance)
        {
            var l = new Line(PointAtStart, PointAtEnd);
            return l.Length > tolerance && SamplePoints().All(p => l.DistanceTo(p, true) <= tolerance);
        }

        public bool IsPlanar() { return IsPlanar(RhinoMath.ZeroTolerance); }
        public bool IsPlanar(double tolerance) { Plane p; return TryGetPlane(out p, tolerance); }
        public bool TryGetPlane(out Plane plane) { return TryGetPlane(out plane, RhinoMath.ZeroTolerance); }
        /// <summary>The plane through the start point whose normal follows the curve's winding
        /// (Newell's method); a straight curve gets a plane containing it.</summary>
        public bool TryGetPlane(out Plane plane, double tolerance)
        {
            Point3d[] p = SamplePoints();
            plane = Plane.Unset;
            Vector3d n = NewellNormal(p);
            if (n.IsTiny(1e-14))
            {
                // Straight: the plane holding the line and the world Z direction (XY for a level line).
                Vector3d d = PointAtEnd - PointAtStart;
                if (d.IsTiny(1e-14)) return false;
                n = Vector3d.ZAxis - d * (d.Z / d.SquareLength);
                if (n.IsTiny(1e-12)) n.PerpendicularTo(d);
            }
            var pl = new Plane(p[0], n);
            if (p.Any(q => Math.Abs(pl.DistanceTo(q)) > tolerance)) return false;
            plane = pl;
            return true;
        }
        internal static Vector3d NewellNormal(IList<Point3d> p)
        {
            var n = new Vector3d();
            for (int i = 0; i < p.Count; i++)
            {
                Point3d a = p[i], b = p[(i + 1) % p.Count];
                n += new Vector3d((a.Y - b.Y) * (a.Z + b.Z), (a.Z - b.Z) * (a.X + b.X), (a.X - b.X) * (a.Y + b.Y));
            }
            return n;
        }

        public bool IsCircle(double tolerance) { Circle c; return TryGetCircle(out c, tolerance); }
        public bool TryGetCircle(out Circle circle) { return TryGetCircle(out circle, RhinoMath.ZeroTolerance); }
        /// <summary>A closed curve whose samples all lie within tolerance of the circle through
        /// three of its points.</summary>
        public virtual bool TryGetCircle(out Circle circle, double tolerance)
        {
            circle = new Circle();
            Point3d[] p = SamplePoints();
            if (p.Length < 8 || !IsClosed) return false;
            var c = new Circle(p[0], p[p.Length / 3], p[2 * p.Length / 3]);
            if (!c.IsValid) return false;
            var pl = c.Plane;
            if (p.Any(q => Math.Abs(q.DistanceTo(c.Center) - c.Radius) > tolerance || Math.Abs(pl.DistanceTo(q)) > tolerance)) return false;
            // Midpoints of the samples too, so a polygon with many sides is not taken for a circle.
            for (int i = 1; i < p.Length; i++)
                if (Math.Abs(PointAt(0.5 * (SampleParameters()[i - 1] + SampleParameters()[i])).DistanceTo(c.Center) - c.Radius) > tolerance) return false;
            circle = c;
            return true;
        }

        public virtual bool SetEndPoint(Point3d point) { return false; }

        /// <summary>A degree-1 NURBS curve through the samples (exact for straight pieces).</summary>
        public virtual NurbsCurve ToNurbsCurve() { return NurbsCurve.CreateFromPoints(SampleParameters(), SamplePoints()); }

        /// <summary>A new curve extended at the given end by a straight piece along the end
        /// tangent (the smooth and arc styles are also straight here); this curve is unchanged.</summary>
        public Curve Extend(CurveEnd side, double length, CurveExtensionStyle style)
        {
            if (length <= 0 || side == CurveEnd.None) return DuplicateCurve();
            var pc = new PolyCurve();
            if (side != CurveEnd.End) pc.Append(new Line(PointAtStart - TangentAtStart * length, PointAtStart));
            pc.Append(DuplicateCurve());
            if (side != CurveEnd.Start) pc.Append(new Line(PointAtEnd, PointAtEnd + TangentAtEnd * length));
            return pc;
        }

        /// <summary>Chains curves end to end within the tolerance (reversing where needed). Chains
        /// of straight pieces become PolylineCurves, others PolyCurves.</summary>
        public static Curve[] JoinCurves(IEnumerable<Curve> inputCurves, double joinTolerance)
        {
            var left = inputCurves.Where(c => c != null).Select(c => c.DuplicateCurve()).ToList();
            var result = new List<Curve>();
            while (left.Count > 0)
            {
                var chain = new List<Curve> { left[0] };
                left.RemoveAt(0);
                bool grown = true;
                while (grown && !(chain.Count > 1 && chain[0].PointAtStart.DistanceTo(chain[chain.Count - 1].PointAtEnd) <= joinTolerance))
                {
                    grown = false;
                    Point3d s = chain[0].PointAtStart, e = chain[chain.Count - 1].PointAtEnd;
                    for (int i = 0; i < left.Count && !grown; i++)
                    {
                        Curve c = left[i];
                        if (c.PointAtStart.DistanceTo(e) <= joinTolerance) { chain.Add(c); grown = true; }
                        else if (c.PointAtEnd.DistanceTo(e) <= joinTolerance) { c.Reverse(); chain.Add(c); grown = true; }
                        else if (c.PointAtEnd.DistanceTo(s) <= joinTolerance) { chain.Insert(0, c); grown = true; }
                        else if (c.PointAtStart.DistanceTo(s) <= joinTolerance) { c.Reverse(); chain.Insert(0, c); grown = true; }
                        if (grown) left.RemoveAt(i);
                    }
                }
                if (chain.Count == 1) { result.Add(chain[0]); continue; }
                if (chain.All(c => c.IsPolylineLike))
                {
                    var pts = new Polyline();
                    foreach (Curve c in chain)
                        foreach (Point3d p in c.SamplePoints())
                            if (pts.Count == 0 || pts[pts.Count - 1].DistanceTo(p) > joinTolerance) pts.Add(p);
                    if (chain[0].PointAtStart.DistanceTo(chain[chain.Count - 1].PointAtEnd) <= joinTolerance) pts[pts.Count - 1] = pts[0];
                    result.Add(new PolylineCurve(pts));
                }
                else
                {
                    var pc = new PolyCurve();
                    foreach (Curve c in chain) pc.Append(c);
                    result.Add(pc);
                }
            }
            return result.ToArray();
        }

    }
}
