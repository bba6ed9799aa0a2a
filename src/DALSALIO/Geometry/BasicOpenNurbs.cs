using System;
using System.Linq;
using Rhino.Geometry;

namespace ZenviNia.Geometry
{
    /// <summary>
    /// Vector and transform helpers: angles, and text forms that hold no comma (fields of comma
    /// separated records).
    /// </summary>
    internal static class BasicOpenNurbs
    {
        /// <summary>
        /// The angle between the vectors in radians, 0 to pi.
        /// </summary>
        internal static double calcAngleBetweenVectors(Vector3d a, Vector3d b)
        {
            return Math.Acos(Math.Max(-1, Math.Min(1, a * b / (a.Length * b.Length))));
        }

        /// <summary>
        /// The angle turning from onto to about axis, in radians, positive anticlockwise seen from
        /// the tip of axis (-pi to pi).
        /// </summary>
        internal static double calcAngleBetweenVectors(Vector3d axis, Vector3d from, Vector3d to)
        {
            double ang = calcAngleBetweenVectors(from, to);
            return Vector3d.CrossProduct(from, to) * axis < 0 ? -ang : ang;
        }

        internal static Point3d calcMidPoint(Point3d a, Point3d b)
        {
            return new Point3d((a.X + b.X) / 2, (a.Y + b.Y) / 2, (a.Z + b.Z) / 2);
        }

        /// <summary>
        /// "x y z" in invariant numbers.
        /// </summary>
        internal static string VecToString(Vector3d v)
        {
            return v.X.ToString("R", ggBasic.niDOT) + " " + v.Y.ToString("R", ggBasic.niDOT) + " " + v.Z.ToString("R", ggBasic.niDOT);
        }

        internal static Vector3d VecFromString(string s)
        {
            double[] d = numbers(s);
            return new Vector3d(d[0], d[1], d[2]);
        }

        /// <summary>
        /// The sixteen entries row by row, space separated.
        /// </summary>
        internal static string XFormToString(Transform x)
        {
            string s = "";
            for (int i = 0; i < 4; i++)
                for (int j = 0; j < 4; j++)
                    s += (s.Length > 0 ? " " : "") + x[i, j].ToString("R", ggBasic.niDOT);
            return s;
        }

        internal static Transform XFormFromString(string s)
        {
            double[] d = numbers(s);
            Transform x = new Transform();
            for (int i = 0; i < 16; i++)
                x[i / 4, i % 4] = d[i];
            return x;
        }

        /// <summary>
        /// Sizes of a closed four-sided polyline with right angles: X along the side nearer world
        /// Y, Y along the other; Point2d.Unset for any other curve.
        /// </summary>
        internal static Point2d isRect(Curve c, double tol)
        {
            Polyline pl;
            if (!c.TryGetPolyline(out pl) || pl.Count != 5 || !pl.IsClosed)
                return Point2d.Unset;
            Vector3d a = pl[1] - pl[0], b = pl[2] - pl[1];
            if ((pl[0] + pl[2] - pl[1] - (Vector3d)pl[3]).Length > tol || Math.Abs(a * b) > tol * Math.Max(a.Length, b.Length))
                return Point2d.Unset;
            return Math.Abs(a.Y) >= Math.Abs(b.Y) ? new Point2d(a.Length, b.Length) : new Point2d(b.Length, a.Length);
        }

        /// <summary>
        /// Copies of the edges that border one face only.
        /// </summary>
        internal static System.Collections.Generic.List<Curve> GetNakedEdgeCurves(Brep brep)
        {
            return brep.Faces.SelectMany(f => f.AdjacentEdges()).GroupBy(e => e).Where(g => g.Count() == 1).Select(g => brep.Edges[g.Key].DuplicateCurve()).ToList();
        }

        static double[] numbers(string s)
        {
            return s.Split((char[])null, StringSplitOptions.RemoveEmptyEntries).Select(t => double.Parse(t, ggBasic.niDOT)).ToArray();
        }
    }
}
