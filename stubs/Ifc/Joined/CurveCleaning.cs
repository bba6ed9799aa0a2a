// Stands in for the maker's geometry extension methods on polylines and polycurves, used when a
// profile outline is written to IFC: rectangle recognition and the removal of short and collinear
// segments.
using System;
using System.Collections.Generic;
using System.Linq;
using Rhino.Geometry;

namespace ZenviNia.IFC
{
    internal static class CurveCleaning
    {
        /// <summary>A closed polyline of four right-angled corners: the rectangle centred on its middle,
        /// X along the side nearer to world X.</summary>
        internal static bool TryGetRectangle(this Polyline pl, double tol, out Rectangle3d rect)
        {
            rect = Rectangle3d.Unset;
            var pts = pl.ToList();
            if (pts.Count > 1 && pts[0].DistanceTo(pts[pts.Count - 1]) <= tol) pts.RemoveAt(pts.Count - 1);
            if (pts.Count != 4) return false;
            for (int i = 0; i < 4; i++)
            {
                Vector3d a = pts[(i + 1) % 4] - pts[i], b = pts[(i + 3) % 4] - pts[i];
                if (a.Length <= tol || Math.Abs(a * b) > tol * (a.Length + b.Length)) return false;
            }
            Vector3d x = pts[1] - pts[0], y = pts[3] - pts[0];
            if (Math.Abs(y.X) > Math.Abs(x.X)) { var t = x; x = y; y = t; }
            if (x.X < 0) x = -x;
            Vector3d n = Vector3d.CrossProduct(x, y);
            y = Vector3d.CrossProduct(n, x);
            y.Unitize();
            double w = (pts[1] - pts[0]).Length, h = (pts[3] - pts[0]).Length;
            if (Math.Abs((pts[1] - pts[0]) * x) < Math.Abs((pts[3] - pts[0]) * x)) { var t = w; w = h; h = t; }
            Point3d c = new Point3d((pts[0].X + pts[2].X) / 2, (pts[0].Y + pts[2].Y) / 2, (pts[0].Z + pts[2].Z) / 2);
            rect = new Rectangle3d(new Plane(c, x, y), new Interval(-w / 2, w / 2), new Interval(-h / 2, h / 2));
            return true;
        }

        /// <summary>Drops vertices closer than length to the previous one and vertices where the
        /// direction turns by less than angle, keeping at least minSegments segments; null when fewer
        /// than minSegments remain.</summary>
        internal static PolyCurve CleanPolyline(this Polyline pl, double angle, double length, int minSegments)
        {
            var pts = Clean(pl.ToList(), angle, length, minSegments);
            if (pts.Count - 1 < minSegments) return null;
            var pc = new PolyCurve();
            for (int i = 1; i < pts.Count; i++) pc.Append(new Line(pts[i - 1], pts[i]));
            return pc;
        }

        /// <summary>Joins consecutive straight segments that run on within angle and drops straight
        /// segments shorter than tol; curved segments are kept as they are.</summary>
        internal static Curve CleanPolyCurve(this PolyCurve pc, bool keepKinks, double tol, double angle, bool planar)
        {
            var result = new PolyCurve();
            var run = new List<Point3d>();
            Action flush = () =>
            {
                var pts = Clean(run, angle, tol, 1);
                for (int i = 1; i < pts.Count; i++) result.Append(new Line(pts[i - 1], pts[i]));
                run.Clear();
            };
            for (int i = 0; i < pc.SegmentCount; i++)
            {
                Curve seg = pc.SegmentCurve(i);
                if (seg.IsLinear(tol))
                {
                    if (run.Count == 0) run.Add(seg.PointAtStart);
                    run.Add(seg.PointAtEnd);
                    continue;
                }
                flush();
                result.Append(seg);
            }
            flush();
            return result.SegmentCount == 1 ? result.SegmentCurve(0) : result;
        }

        static List<Point3d> Clean(List<Point3d> input, double angle, double length, int minSegments)
        {
            var pts = new List<Point3d>();
            foreach (Point3d p in input)
                if (pts.Count == 0 || pts[pts.Count - 1].DistanceTo(p) > length) pts.Add(p);
            for (int i = pts.Count - 2; i > 0 && pts.Count - 1 > minSegments; i--)
                if (Geometry.BasicOpenNurbs.calcAngleBetweenVectors(pts[i] - pts[i - 1], pts[i + 1] - pts[i]) < angle) pts.RemoveAt(i);
            return pts;
        }
    }
}
