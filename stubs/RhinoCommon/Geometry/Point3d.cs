// Stand-in for RhinoCommon's point and vector value types (Rhino.Geometry.Point3d, Vector3d,
// Point3f, Point2d, Vector2d): plain double arithmetic; Unset components are RhinoMath.UnsetValue.
using System;
using System.Globalization;

namespace Rhino.Geometry
{
    public struct Point3d : IEquatable<Point3d>
    {
        double m_x, m_y, m_z;
        public Point3d(double x, double y, double z) { m_x = x; m_y = y; m_z = z; }
        public Point3d(Point3d p) : this(p.m_x, p.m_y, p.m_z) { }
        public Point3d(Vector3d v) : this(v.X, v.Y, v.Z) { }
        public double X { get { return m_x; } set { m_x = value; } }
        public double Y { get { return m_y; } set { m_y = value; } }
        public double Z { get { return m_z; } set { m_z = value; } }
        public static Point3d Origin { get { return new Point3d(0, 0, 0); } }
        public static Point3d Unset { get { return new Point3d(RhinoMath.UnsetValue, RhinoMath.UnsetValue, RhinoMath.UnsetValue); } }
        public bool IsValid { get { return RhinoMath.IsValidDouble(m_x) && RhinoMath.IsValidDouble(m_y) && RhinoMath.IsValidDouble(m_z); } }
        public double DistanceTo(Point3d other) { return (this - other).Length; }
        public void Transform(Transform xform) { this = xform * this; }
        public static Point3d operator +(Point3d p, Vector3d v) { return new Point3d(p.m_x + v.X, p.m_y + v.Y, p.m_z + v.Z); }
        public static Point3d operator +(Point3d p, Point3d q) { return new Point3d(p.m_x + q.m_x, p.m_y + q.m_y, p.m_z + q.m_z); }
        public static Point3d operator +(Vector3d v, Point3d p) { return p + v; }
        public static Vector3d operator -(Point3d p, Point3d q) { return new Vector3d(p.m_x - q.m_x, p.m_y - q.m_y, p.m_z - q.m_z); }
        public static Point3d operator -(Point3d p, Vector3d v) { return new Point3d(p.m_x - v.X, p.m_y - v.Y, p.m_z - v.Z); }
        public static Point3d operator -(Point3d p) { return new Point3d(-p.m_x, -p.m_y, -p.m_z); }
        public static Point3d operator *(Point3d p, double t) { return new Point3d(p.m_x * t, p.m_y * t, p.m_z * t); }
        public static Point3d operator *(double t, Point3d p) { return p * t; }
        public static Point3d operator /(Point3d p, double t) { return new Point3d(p.m_x / t, p.m_y / t, p.m_z / t); }
        public static bool operator ==(Point3d a, Point3d b) { return a.m_x == b.m_x && a.m_y == b.m_y && a.m_z == b.m_z; }
        public static bool operator !=(Point3d a, Point3d b) { return !(a == b); }
        public static explicit operator Vector3d(Point3d p) { return new Vector3d(p.m_x, p.m_y, p.m_z); }
        public static implicit operator Point3d(Point3f p) { return new Point3d(p.X, p.Y, p.Z); }
        public bool Equals(Point3d other) { return this == other; }
        public override bool Equals(object obj) { return obj is Point3d && this == (Point3d)obj; }
        public override int GetHashCode() { return m_x.GetHashCode() ^ (m_y.GetHashCode() * 397) ^ (m_z.GetHashCode() * 7919); }
        public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "{0},{1},{2}", m_x, m_y, m_z); }
    }

    public struct Vector3d : IEquatable<Vector3d>
    {
        double m_x, m_y, m_z;
        public Vector3d(double x, double y, double z) { m_x = x; m_y = y; m_z = z; }
        public Vector3d(Vector3d v) : this(v.m_x, v.m_y, v.m_z) { }
        public Vector3d(Point3d p) : this(p.X, p.Y, p.Z) { }
        public double X { get { return m_x; } set { m_x = value; } }
        public double Y { get { return m_y; } set { m_y = value; } }
        public double Z { get { return m_z; } set { m_z = value; } }
        public static Vector3d Zero { get { return new Vector3d(0, 0, 0); } }
        public static Vector3d XAxis { get { return new Vector3d(1, 0, 0); } }
        public static Vector3d YAxis { get { return new Vector3d(0, 1, 0); } }
        public static Vector3d ZAxis { get { return new Vector3d(0, 0, 1); } }
        public static Vector3d Unset { get { return new Vector3d(RhinoMath.UnsetValue, RhinoMath.UnsetValue, RhinoMath.UnsetValue); } }
        public bool IsValid { get { return RhinoMath.IsValidDouble(m_x) && RhinoMath.IsValidDouble(m_y) && RhinoMath.IsValidDouble(m_z); } }
        public bool IsZero { get { return m_x == 0 && m_y == 0 && m_z == 0; } }
        /// <summary>0 for an unset vector, so an unset vector is shorter than any set one.</summary>
        public double Length { get { return IsValid ? Math.Sqrt(SquareLength) : 0; } }
        /// <summary>
        /// This is internal here, while RhinoCommon's Vector3d exposes SquareLength publicly.
        /// </summary>
        internal double SquareLength { get { return m_x * m_x + m_y * m_y + m_z * m_z; } }
        public bool IsTiny(double tolerance) { return Math.Abs(m_x) <= tolerance && Math.Abs(m_y) <= tolerance && Math.Abs(m_z) <= tolerance; }
        public bool Unitize()
        {
            double l = Length;
            if (!IsValid || l <= 0) return false;
            m_x /= l; m_y /= l; m_z /= l;
            return true;
        }
        public bool Reverse() { m_x = -m_x; m_y = -m_y; m_z = -m_z; return true; }
        public void Transform(Transform xform)
        {
            double x = m_x, y = m_y, z = m_z;
            m_x = xform.M00 * x + xform.M01 * y + xform.M02 * z;
            m_y = xform.M10 * x + xform.M11 * y + xform.M12 * z;
            m_z = xform.M20 * x + xform.M21 * y + xform.M22 * z;
        }
        /// <summary>Rotates by the angle (radians) about the axis through the origin.</summary>
        public bool Rotate(double angleRadians, Vector3d rotationAxis)
        {
            if (!rotationAxis.Unitize()) return false;
            Transform(Geometry.Transform.Rotation(angleRadians, rotationAxis, Point3d.Origin));
            return true;
        }
        /// <summary>+1 parallel, -1 antiparallel, 0 otherwise; tolerance is an angle in radians.</summary>
        public int IsParallelTo(Vector3d other, double angleTolerance)
        {
            double l = Length * other.Length;
            if (l <= 0) return 0;
            double c = (this * other) / l, ct = Math.Cos(angleTolerance);
            return c >= ct ? 1 : c <= -ct ? -1 : 0;
        }
        public int IsParallelTo(Vector3d other) { return IsParallelTo(other, Math.PI / 180.0); }
        /// <summary>Sets this to a vector perpendicular to other (not unitized).</summary>
        internal bool PerpendicularTo(Vector3d other)
        {
            // This is internal here, while RhinoCommon's Vector3d exposes PerpendicularTo
            // publicly.
            double ax = Math.Abs(other.m_x), ay = Math.Abs(other.m_y), az = Math.Abs(other.m_z);
            if (ax <= ay && ax <= az) this = new Vector3d(0, -other.m_z, other.m_y);
            else if (ay <= az) this = new Vector3d(-other.m_z, 0, other.m_x);
            else this = new Vector3d(-other.m_y, other.m_x, 0);
            return !IsZero;
        }
        public static Vector3d CrossProduct(Vector3d a, Vector3d b)
        {
            return new Vector3d(a.m_y * b.m_z - a.m_z * b.m_y, a.m_z * b.m_x - a.m_x * b.m_z, a.m_x * b.m_y - a.m_y * b.m_x);
        }
        public static double Multiply(Vector3d a, Vector3d b) { return a * b; }
        public static Vector3d Subtract(Vector3d a, Vector3d b) { return a - b; }
        public static Vector3d operator +(Vector3d a, Vector3d b) { return new Vector3d(a.m_x + b.m_x, a.m_y + b.m_y, a.m_z + b.m_z); }
        public static Vector3d operator -(Vector3d a, Vector3d b) { return new Vector3d(a.m_x - b.m_x, a.m_y - b.m_y, a.m_z - b.m_z); }
        public static Vector3d operator -(Vector3d a) { return new Vector3d(-a.m_x, -a.m_y, -a.m_z); }
        public static Vector3d operator *(Vector3d a, double t) { return new Vector3d(a.m_x * t, a.m_y * t, a.m_z * t); }
        public static Vector3d operator *(double t, Vector3d a) { return a * t; }
        public static double operator *(Vector3d a, Vector3d b) { return a.m_x * b.m_x + a.m_y * b.m_y + a.m_z * b.m_z; }
        public static Vector3d operator /(Vector3d a, double t) { return new Vector3d(a.m_x / t, a.m_y / t, a.m_z / t); }
        public static bool operator ==(Vector3d a, Vector3d b) { return a.m_x == b.m_x && a.m_y == b.m_y && a.m_z == b.m_z; }
        public static bool operator !=(Vector3d a, Vector3d b) { return !(a == b); }
        public static explicit operator Point3d(Vector3d v) { return new Point3d(v.m_x, v.m_y, v.m_z); }
        public bool Equals(Vector3d other) { return this == other; }
        public override bool Equals(object obj) { return obj is Vector3d && this == (Vector3d)obj; }
        public override int GetHashCode() { return m_x.GetHashCode() ^ (m_y.GetHashCode() * 397) ^ (m_z.GetHashCode() * 7919); }
        public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "{0},{1},{2}", m_x, m_y, m_z); }
    }

    public struct Point3f
    {
        public Point3f(float x, float y, float z) { X = x; Y = y; Z = z; }
        public float X { get; set; }
        public float Y { get; set; }
        public float Z { get; set; }
        public static explicit operator Point3f(Point3d p) { return new Point3f((float)p.X, (float)p.Y, (float)p.Z); }
        public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "{0},{1},{2}", X, Y, Z); }
    }

    public struct Point2d
    {
        public Point2d(double x, double y) { X = x; Y = y; }
        public double X { get; set; }
        public double Y { get; set; }
        public static Point2d Unset { get { return new Point2d(RhinoMath.UnsetValue, RhinoMath.UnsetValue); } }
        public static bool operator ==(Point2d a, Point2d b) { return a.X == b.X && a.Y == b.Y; }
        public static bool operator !=(Point2d a, Point2d b) { return !(a == b); }
        public override bool Equals(object obj) { return obj is Point2d && this == (Point2d)obj; }
        public override int GetHashCode() { return X.GetHashCode() ^ (Y.GetHashCode() * 397); }
        public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "{0},{1}", X, Y); }
    }

    public struct Vector2d
    {
        public Vector2d(double x, double y) { X = x; Y = y; }
        public double X { get; set; }
        public double Y { get; set; }
    }
}
