// Stand-in for RhinoCommon's Rhino.Geometry.Transform: a 4x4 row-major matrix acting on column
// points; the static constructors called by the plug-in, computed for real.
using System;

namespace Rhino.Geometry
{
    public struct Transform : IEquatable<Transform>
    {
        public double M00, M01, M02, M03, M10, M11, M12, M13, M20, M21, M22, M23, M30, M31, M32, M33;

        /// <summary>
        /// All four diagonal entries are not set to the value here: M33 is always 1, so new
        /// Transform(0) gives a matrix whose only nonzero entry is M33. RhinoCommon's constructor
        /// also puts diagonalValue in M33.
        /// </summary>
        public Transform(double diagonalValue) : this()
        {
            M00 = M11 = M22 = diagonalValue; M33 = 1.0;
        }

        /// <summary>
        /// Out-of-range indices do not throw here, unlike RhinoCommon, which throws an
        /// IndexOutOfRangeException. Instead row * 4 + column selects another entry, and anything
        /// beyond 14 reaches M33. For example, [0, 5] reads M11 and [5, 0] reads M33.
        /// </summary>
        public double this[int row, int column]
        {
            get
            {
                switch (row * 4 + column)
                {
                    case 0: return M00; case 1: return M01; case 2: return M02; case 3: return M03;
                    case 4: return M10; case 5: return M11; case 6: return M12; case 7: return M13;
                    case 8: return M20; case 9: return M21; case 10: return M22; case 11: return M23;
                    case 12: return M30; case 13: return M31; case 14: return M32; default: return M33;
                }
            }
            set
            {
                switch (row * 4 + column)
                {
                    case 0: M00 = value; break; case 1: M01 = value; break; case 2: M02 = value; break; case 3: M03 = value; break;
                    case 4: M10 = value; break; case 5: M11 = value; break; case 6: M12 = value; break; case 7: M13 = value; break;
                    case 8: M20 = value; break; case 9: M21 = value; break; case 10: M22 = value; break; case 11: M23 = value; break;
                    case 12: M30 = value; break; case 13: M31 = value; break; case 14: M32 = value; break; default: M33 = value; break;
                }
            }
        }

        public static Transform Identity { get { return new Transform(1.0); } }
        public static Transform Unset { get { var t = new Transform(); for (int i = 0; i < 16; i++) t[i / 4, i % 4] = RhinoMath.UnsetValue; return t; } }

        public bool IsValid
        {
            get { for (int i = 0; i < 16; i++) if (!RhinoMath.IsValidDouble(this[i / 4, i % 4])) return false; return true; }
        }

        public static Transform Translation(Vector3d motion) { return Translation(motion.X, motion.Y, motion.Z); }
        public static Transform Translation(double dx, double dy, double dz)
        {
            var t = Identity; t.M03 = dx; t.M13 = dy; t.M23 = dz; return t;
        }

        public static Transform Scale(Point3d anchor, double scaleFactor) { return Scale(new Plane(anchor, Vector3d.XAxis, Vector3d.YAxis), scaleFactor, scaleFactor, scaleFactor); }

        /// <summary>Non-uniform scale along the axes of the plane, about its origin.</summary>
        public static Transform Scale(Plane plane, double xScaleFactor, double yScaleFactor, double zScaleFactor)
        {
            var s = Identity; s.M00 = xScaleFactor; s.M11 = yScaleFactor; s.M22 = zScaleFactor;
            return PlaneToPlane(Plane.WorldXY, plane) * s * PlaneToPlane(plane, Plane.WorldXY);
        }

        /// <summary>Rotation by the angle (radians, right hand) about the axis through the centre.</summary>
        public static Transform Rotation(double angleRadians, Vector3d rotationAxis, Point3d rotationCenter)
        {
            Vector3d a = rotationAxis;
            if (!a.Unitize()) return Identity;
            double c = Math.Cos(angleRadians), s = Math.Sin(angleRadians), t = 1 - c, x = a.X, y = a.Y, z = a.Z;
            var r = Identity;
            r.M00 = t * x * x + c; r.M01 = t * x * y - s * z; r.M02 = t * x * z + s * y;
            r.M10 = t * x * y + s * z; r.M11 = t * y * y + c; r.M12 = t * y * z - s * x;
            r.M20 = t * x * z - s * y; r.M21 = t * y * z + s * x; r.M22 = t * z * z + c;
            return Translation((Vector3d)rotationCenter) * r * Translation(-(Vector3d)rotationCenter);
        }

        // Takes geometry's coordinates relative to plane1 and lays them out on plane0. With a world
        // plane on either side (as nearly all callers use it) this is the plain basis change; the
        // callers that pass two other planes move a profile from its own plane onto plane0.
        public static Transform ChangeBasis(Plane plane0, Plane plane1) { return Frame(plane0) * Frame(plane1).Inverse(); }

        // Moves geometry so that it sits on plane1 the way it sat on plane0.
        static Transform PlaneToPlane(Plane plane0, Plane plane1) { return Frame(plane1) * Frame(plane0).Inverse(); }

        public static Transform PlanarProjection(Plane plane)
        {
            Vector3d n = plane.ZAxis;
            n.Unitize();
            var p = Identity;
            double[] nv = { n.X, n.Y, n.Z };
            for (int i = 0; i < 3; i++)
                for (int j = 0; j < 3; j++)
                    p[i, j] = (i == j ? 1 : 0) - nv[i] * nv[j];
            double d = (Vector3d)plane.Origin * n;
            for (int i = 0; i < 3; i++) p[i, 3] = d * nv[i];
            return p;
        }

        public static Transform Mirror(Plane mirrorPlane)
        {
            Vector3d n = mirrorPlane.ZAxis;
            n.Unitize();
            var m = Identity;
            double[] nv = { n.X, n.Y, n.Z };
            for (int i = 0; i < 3; i++)
                for (int j = 0; j < 3; j++)
                    m[i, j] = (i == j ? 1 : 0) - 2 * nv[i] * nv[j];
            double d = (Vector3d)mirrorPlane.Origin * n;
            for (int i = 0; i < 3; i++) m[i, 3] = 2 * d * nv[i];
            return m;
        }

        // The matrix taking plane coordinates to world coordinates.
        static Transform Frame(Plane p)
        {
            var f = Identity;
            f.M00 = p.XAxis.X; f.M01 = p.YAxis.X; f.M02 = p.ZAxis.X; f.M03 = p.Origin.X;
            f.M10 = p.XAxis.Y; f.M11 = p.YAxis.Y; f.M12 = p.ZAxis.Y; f.M13 = p.Origin.Y;
            f.M20 = p.XAxis.Z; f.M21 = p.YAxis.Z; f.M22 = p.ZAxis.Z; f.M23 = p.Origin.Z;
            return f;
        }

        bool TryGetInverse(out Transform inverse)
        {
            // Gauss-Jordan elimination with partial pivoting.
            double[,] a = new double[4, 8];
            for (int i = 0; i < 4; i++) { for (int j = 0; j < 4; j++) a[i, j] = this[i, j]; a[i, 4 + i] = 1; }
            inverse = new Transform();
            for (int c = 0; c < 4; c++)
            {
                int piv = c;
                for (int r = c + 1; r < 4; r++) if (Math.Abs(a[r, c]) > Math.Abs(a[piv, c])) piv = r;
                if (Math.Abs(a[piv, c]) < 1e-300) return false;
                for (int j = 0; j < 8; j++) { double tmp = a[c, j]; a[c, j] = a[piv, j]; a[piv, j] = tmp; }
                double d = a[c, c];
                for (int j = 0; j < 8; j++) a[c, j] /= d;
                for (int r = 0; r < 4; r++)
                {
                    if (r == c || a[r, c] == 0) continue;
                    double f = a[r, c];
                    for (int j = 0; j < 8; j++) a[r, j] -= f * a[c, j];
                }
            }
            for (int i = 0; i < 4; i++) for (int j = 0; j < 4; j++) inverse[i, j] = a[i, 4 + j];
            return true;
        }
        Transform Inverse() { Transform t; return TryGetInverse(out t) ? t : Unset; }

        public static Transform operator *(Transform a, Transform b)
        {
            var r = new Transform();
            for (int i = 0; i < 4; i++)
                for (int j = 0; j < 4; j++)
                    r[i, j] = a[i, 0] * b[0, j] + a[i, 1] * b[1, j] + a[i, 2] * b[2, j] + a[i, 3] * b[3, j];
            return r;
        }
        public static Point3d operator *(Transform m, Point3d p)
        {
            double x = p.X, y = p.Y, z = p.Z;
            double w = m.M30 * x + m.M31 * y + m.M32 * z + m.M33;
            if (w == 0) w = 1;
            return new Point3d((m.M00 * x + m.M01 * y + m.M02 * z + m.M03) / w, (m.M10 * x + m.M11 * y + m.M12 * z + m.M13) / w, (m.M20 * x + m.M21 * y + m.M22 * z + m.M23) / w);
        }
        public static bool operator ==(Transform a, Transform b) { for (int i = 0; i < 16; i++) if (a[i / 4, i % 4] != b[i / 4, i % 4]) return false; return true; }
        public static bool operator !=(Transform a, Transform b) { return !(a == b); }
        public bool Equals(Transform other) { return this == other; }
        public override bool Equals(object obj) { return obj is Transform && this == (Transform)obj; }
        public override int GetHashCode() { int h = 0; for (int i = 0; i < 16; i++) h = h * 31 + this[i / 4, i % 4].GetHashCode(); return h; }
    }
}
