// Stand-in for RhinoCommon's small value types Rhino.Geometry.Line, Interval, BoundingBox,
// Circle, Arc and Rectangle3d.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Rhino.Geometry
{
    public struct Line : IEquatable<Line>
    {
        public Line(Point3d from, Point3d to) { From = from; To = to; }
        public Point3d From { get; set; }
        public Point3d To { get; set; }
        public static Line Unset { get { return new Line(Point3d.Unset, Point3d.Unset); } }
        public bool IsValid { get { return From.IsValid && To.IsValid && From != To; } }
        public double Length { get { return From.DistanceTo(To); } }
        public Vector3d Direction { get { return To - From; } }
        /// <summary>
        /// This is internal here, while RhinoCommon's Line exposes UnitTangent publicly.
        /// </summary>
        internal Vector3d UnitTangent { get { var d = Direction; d.Unitize(); return d; } }
        public Point3d PointAt(double t) { return From + (To - From) * t; }
        /// <summary>
        /// This is internal here, while RhinoCommon's Line exposes ClosestParameter publicly.
        /// </summary>
        internal double ClosestParameter(Point3d testPoint)
        {
            Vector3d d = Direction;
            double l2 = d.SquareLength;
            return l2 > 0 ? ((testPoint - From) * d) / l2 : 0.0;
        }
        public Point3d ClosestPoint(Point3d testPoint, bool limitToFiniteSegment)
        {
            double t = ClosestParameter(testPoint);
            if (limitToFiniteSegment) t = RhinoMath.Clamp(t, 0, 1);
            return PointAt(t);
        }
        public double DistanceTo(Point3d testPoint, bool limitToFiniteSegment) { return testPoint.DistanceTo(ClosestPoint(testPoint, limitToFiniteSegment)); }
        public void Flip() { var t = From; From = To; To = t; }
        public bool Transform(Transform xform) { From = xform * From; To = xform * To; return true; }
        public static bool operator ==(Line a, Line b) { return a.From == b.From && a.To == b.To; }
        public static bool operator !=(Line a, Line b) { return !(a == b); }
        public bool Equals(Line other) { return this == other; }
        public override bool Equals(object obj) { return obj is Line && this == (Line)obj; }
        public override int GetHashCode() { return From.GetHashCode() ^ (To.GetHashCode() * 31); }
        public override string ToString() { return From + "," + To; }
    }

    public struct Interval : IEquatable<Interval>
    {
        public Interval(double t0, double t1) { T0 = t0; T1 = t1; }
        public double T0 { get; set; }
        public double T1 { get; set; }
        public static Interval Unset { get { return new Interval(RhinoMath.UnsetValue, RhinoMath.UnsetValue); } }
        public double Min { get { return Math.Min(T0, T1); } }
        public double Max { get { return Math.Max(T0, T1); } }
        public double Mid { get { return 0.5 * (T0 + T1); } }
        public double Length { get { return T1 - T0; } }
        public bool IsValid { get { return RhinoMath.IsValidDouble(T0) && RhinoMath.IsValidDouble(T1); } }
        /// <summary>
        /// This is internal here, while RhinoCommon's Interval exposes ParameterAt publicly.
        /// </summary>
        internal double ParameterAt(double normalizedParameter) { return T0 + normalizedParameter * (T1 - T0); }
        public static bool operator ==(Interval a, Interval b) { return a.T0 == b.T0 && a.T1 == b.T1; }
        public static bool operator !=(Interval a, Interval b) { return !(a == b); }
        public bool Equals(Interval other) { return this == other; }
        public override bool Equals(object obj) { return obj is Interval && this == (Interval)obj; }
        public override int GetHashCode() { return T0.GetHashCode() ^ (T1.GetHashCode() * 31); }
        public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "{0},{1}", T0, T1); }
    }

    public struct BoundingBox
    {
        public BoundingBox(Point3d min, Point3d max) { Min = min; Max = max; }
        public BoundingBox(IEnumerable<Point3d> points) : this(Point3d.Unset, Point3d.Unset)
        {
            this = Empty;
            foreach (Point3d p in points) Union(p);
        }
        public Point3d Min { get; set; }
        public Point3d Max { get; set; }
        public static BoundingBox Empty { get { return new BoundingBox(new Point3d(1, 0, 0), new Point3d(-1, 0, 0)); } }
        public bool IsValid { get { return Min.IsValid && Max.IsValid && Min.X <= Max.X && Min.Y <= Max.Y && Min.Z <= Max.Z; } }
        public Vector3d Diagonal { get { return Max - Min; } }
        public Point3d Center { get { return 0.5 * (Min + Max); } }
        /// <summary>
        /// This is internal here, while RhinoCommon's BoundingBox exposes Union(Point3d) publicly.
        /// </summary>
        internal void Union(Point3d p)
        {
            if (!p.IsValid) return;
            if (!IsValid) { Min = Max = p; return; }
            Min = new Point3d(Math.Min(Min.X, p.X), Math.Min(Min.Y, p.Y), Math.Min(Min.Z, p.Z));
            Max = new Point3d(Math.Max(Max.X, p.X), Math.Max(Max.Y, p.Y), Math.Max(Max.Z, p.Z));
        }
        /// <summary>
        /// This is internal here, while RhinoCommon's BoundingBox exposes GetCorners publicly, and
        /// both use the same order of the eight corners.
        /// </summary>
        internal Point3d[] GetCorners()
        {
            var c = new Point3d[8];
            for (int i = 0; i < 8; i++)
                c[i] = new Point3d((i & 1) == 0 ? Min.X : Max.X, (i & 2) == 0 ? Min.Y : Max.Y, (i & 4) == 0 ? Min.Z : Max.Z);
            return c;
        }
        public bool Transform(Transform xform)
        {
            if (!IsValid) return false;
            Point3d[] corners = GetCorners();
            this = Empty;
            foreach (Point3d c in corners) Union(xform * c);
            return true;
        }
        public override string ToString() { return Min + " - " + Max; }
    }

    public struct Circle
    {
        public Circle(Plane plane, double radius) : this() { Plane = plane; Radius = radius; }
        /// <summary>The circle through three points (circumcircle).</summary>
        public Circle(Point3d a, Point3d b, Point3d c) : this()
        {
            Vector3d u = b - a, v = c - a, n = Vector3d.CrossProduct(u, v);
            double n2 = n.SquareLength;
            if (n2 <= 0) { Plane = Plane.Unset; Radius = 0; return; }
            Vector3d toCenter = (Vector3d.CrossProduct(n, u) * v.SquareLength + Vector3d.CrossProduct(v, n) * u.SquareLength) / (2 * n2);
            Point3d center = a + toCenter;
            Plane = new Plane(center, a - center, Vector3d.CrossProduct(n, a - center));
            Radius = toCenter.Length;
        }
        public Plane Plane { get; set; }
        public double Radius { get; set; }
        public double Diameter { get { return 2 * Radius; } }
        public Point3d Center { get { return Plane.Origin; } }
        public bool IsValid { get { return Plane.IsValid && Radius > 0; } }
    }

    public struct Arc
    {
        public Arc(Circle circle, double angleRadians) : this() { Plane = circle.Plane; Radius = circle.Radius; AngleDomain = new Interval(0, angleRadians); }
        /// <summary>The arc from startPoint through pointOnInterior to endPoint.</summary>
        public Arc(Point3d startPoint, Point3d pointOnInterior, Point3d endPoint) : this()
        {
            var c = new Circle(startPoint, pointOnInterior, endPoint);
            Plane = c.Plane; Radius = c.Radius;
            // The circumcircle plane runs start -> interior -> end counter-clockwise.
            AngleDomain = new Interval(0, AngleOf(endPoint));
        }
        double AngleOf(Point3d p)
        {
            double s, t;
            Plane.ClosestParameter(p, out s, out t);
            double a = Math.Atan2(t, s);
            return a < 0 ? a + 2 * Math.PI : a;
        }
        public Plane Plane { get; set; }
        public double Radius { get; set; }
        public Interval AngleDomain { get; set; }
        public double Angle { get { return AngleDomain.Length; } }
        public double Length { get { return Math.Abs(Angle) * Radius; } }
        public bool IsValid { get { return Plane.IsValid && Radius > 0 && Angle != 0; } }
        public bool IsCircle { get { return Math.Abs(Math.Abs(Angle) - 2 * Math.PI) < 1e-12; } }
        public Point3d PointAt(double t) { return Plane.PointAt(Radius * Math.Cos(t), Radius * Math.Sin(t)); }
        public Vector3d TangentAt(double t) { var v = -Math.Sin(t) * Plane.XAxis + Math.Cos(t) * Plane.YAxis; v.Unitize(); return v; }
        public bool Transform(Transform xform)
        {
            var p = Plane;
            Point3d q = xform * PointAt(0);
            if (!p.Transform(xform)) return false;
            Plane = p; Radius = q.DistanceTo(p.Origin);
            return true;
        }
        public NurbsCurve ToNurbsCurve() { return new ArcCurve(this).ToNurbsCurve(); }
    }

    public struct Rectangle3d
    {
        public Rectangle3d(Plane plane, Interval width, Interval height) : this() { Plane = plane; X = width; Y = height; }
        public Plane Plane { get; set; }
        public Interval X { get; set; }
        public Interval Y { get; set; }
        public static Rectangle3d Unset { get { return new Rectangle3d(Plane.Unset, Interval.Unset, Interval.Unset); } }
    }
}
