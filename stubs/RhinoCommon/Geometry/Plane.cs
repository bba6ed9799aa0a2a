// Stand-in for RhinoCommon's Rhino.Geometry.Plane (an origin with an orthonormal frame).
using System;
using System.Globalization;

namespace Rhino.Geometry
{
    public struct Plane : IEquatable<Plane>
    {
        Point3d m_origin; Vector3d m_x, m_y, m_z;

        /// <summary>X along xDirection, Y the part of yDirection perpendicular to it.</summary>
        public Plane(Point3d origin, Vector3d xDirection, Vector3d yDirection)
        {
            m_origin = origin;
            m_x = xDirection; m_x.Unitize();
            m_z = Vector3d.CrossProduct(m_x, yDirection); m_z.Unitize();
            m_y = Vector3d.CrossProduct(m_z, m_x); m_y.Unitize();
        }
        /// <summary>A plane through origin with the given normal; X is perpendicular to the normal.</summary>
        public Plane(Point3d origin, Vector3d normal)
        {
            m_origin = origin;
            m_z = normal; m_z.Unitize();
            m_x = new Vector3d();
            if (m_z.IsParallelTo(Vector3d.ZAxis, 1e-12) != 0) m_x = Vector3d.XAxis;
            else { m_x = Vector3d.CrossProduct(Vector3d.ZAxis, m_z); m_x.Unitize(); }
            m_y = Vector3d.CrossProduct(m_z, m_x);
        }
        /// <summary>Origin at origin, X towards xPoint, Y towards yPoint.</summary>
        public Plane(Point3d origin, Point3d xPoint, Point3d yPoint) : this(origin, xPoint - origin, yPoint - origin) { }

        public Point3d Origin { get { return m_origin; } set { m_origin = value; } }
        public double OriginX { get { return m_origin.X; } set { m_origin.X = value; } }
        public double OriginY { get { return m_origin.Y; } set { m_origin.Y = value; } }
        public double OriginZ { get { return m_origin.Z; } set { m_origin.Z = value; } }
        public Vector3d XAxis { get { return m_x; } set { m_x = value; } }
        public Vector3d YAxis { get { return m_y; } set { m_y = value; } }
        public Vector3d ZAxis { get { return m_z; } set { m_z = value; } }

        public static Plane WorldXY { get { return new Plane(Point3d.Origin, Vector3d.XAxis, Vector3d.YAxis); } }
        public static Plane WorldYZ { get { return new Plane(Point3d.Origin, Vector3d.YAxis, Vector3d.ZAxis); } }
        public static Plane WorldZX { get { return new Plane(Point3d.Origin, Vector3d.ZAxis, Vector3d.XAxis); } }
        public static Plane Unset
        {
            get { var p = new Plane(); p.m_origin = Point3d.Unset; p.m_x = p.m_y = p.m_z = Vector3d.Unset; return p; }
        }

        public bool IsValid
        {
            get
            {
                if (!m_origin.IsValid || !m_x.IsValid || !m_y.IsValid || !m_z.IsValid) return false;
                const double tol = 1e-6;
                return Math.Abs(m_x.Length - 1) < tol && Math.Abs(m_y.Length - 1) < tol && Math.Abs(m_z.Length - 1) < tol
                    && Math.Abs(m_x * m_y) < tol && Math.Abs(m_y * m_z) < tol && Math.Abs(m_z * m_x) < tol;
            }
        }

        public Point3d PointAt(double u, double v) { return m_origin + u * m_x + v * m_y; }
        /// <summary>
        /// This is internal here, while RhinoCommon's Plane exposes ClosestParameter publicly; here
        /// it always returns true, because it only takes the two dot products with the axes.
        /// </summary>
        internal bool ClosestParameter(Point3d testPoint, out double s, out double t)
        {
            Vector3d d = testPoint - m_origin;
            s = d * m_x; t = d * m_y;
            return true;
        }
        public Point3d ClosestPoint(Point3d testPoint) { return testPoint - ((testPoint - m_origin) * m_z) * m_z; }
        /// <summary>Signed distance along the normal.</summary>
        public double DistanceTo(Point3d testPoint) { return (testPoint - m_origin) * m_z; }

        public bool Transform(Transform xform)
        {
            Point3d o = xform * m_origin, px = xform * (m_origin + m_x), py = xform * (m_origin + m_y);
            var p = new Plane(o, px - o, py - o);
            if (!p.IsValid) return false;
            this = p;
            return true;
        }
        public bool Rotate(double angle, Vector3d axis) { return Transform(Geometry.Transform.Rotation(angle, axis, m_origin)); }

        public static bool operator ==(Plane a, Plane b) { return a.m_origin == b.m_origin && a.m_x == b.m_x && a.m_y == b.m_y && a.m_z == b.m_z; }
        public static bool operator !=(Plane a, Plane b) { return !(a == b); }
        public bool Equals(Plane other) { return this == other; }
        public override bool Equals(object obj) { return obj is Plane && this == (Plane)obj; }
        public override int GetHashCode() { return m_origin.GetHashCode() ^ m_x.GetHashCode() ^ m_y.GetHashCode(); }
        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "Origin={0} XAxis={1}, YAxis={2}, ZAxis={3}", m_origin, m_x, m_y, m_z);
        }
    }
}
