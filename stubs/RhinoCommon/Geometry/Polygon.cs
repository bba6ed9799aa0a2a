// Part of the RhinoCommon stand-in: planar polygon arithmetic shared by breps, meshes and mass
// properties (no RhinoCommon type of its own).
using System;
using System.Collections.Generic;
using System.Linq;

namespace Rhino.Geometry
{
    internal static class Polygon
    {
        // Twice the area vector (Newell's method).
        public static Vector3d Normal(IList<Point3d> loop) { return Curve.NewellNormal(loop); }
        public static double Area(IList<Point3d> loop) { return 0.5 * Normal(loop).Length; }

        // Adds the signed area (along unit n) and its first moment of a loop, by a triangle fan.
        public static void Moments(IList<Point3d> loop, Vector3d n, ref double area, ref Vector3d moment)
        {
            for (int i = 1; i + 1 < loop.Count; i++)
            {
                Point3d a = loop[0], b = loop[i], c = loop[i + 1];
                double s = 0.5 * (Vector3d.CrossProduct(b - a, c - a) * n);
                area += s;
                moment += s * ((Vector3d)a + (Vector3d)b + (Vector3d)c) / 3.0;
            }
        }

        // Crossing-number test in the plane's coordinates.
        public static bool Inside(Plane pl, IList<Point3d> loop, Point3d p)
        {
            double px, py;
            pl.ClosestParameter(p, out px, out py);
            bool inside = false;
            for (int i = 0, j = loop.Count - 1; i < loop.Count; j = i++)
            {
                double xi, yi, xj, yj;
                pl.ClosestParameter(loop[i], out xi, out yi);
                pl.ClosestParameter(loop[j], out xj, out yj);
                if ((yi > py) != (yj > py) && px < (xj - xi) * (py - yi) / (yj - yi) + xi) inside = !inside;
            }
            return inside;
        }

        public static Point3d ClosestOnLoop(IList<Point3d> loop, Point3d p)
        {
            Point3d best = loop[0];
            for (int i = 0; i < loop.Count; i++)
            {
                Point3d q = new Line(loop[i], loop[(i + 1) % loop.Count]).ClosestPoint(p, true);
                if (q.DistanceTo(p) < best.DistanceTo(p)) best = q;
            }
            return best;
        }

        // The part of the loop on the side of the plane given by sign (Sutherland-Hodgman).
        public static List<Point3d> Clip(IList<Point3d> loop, Plane pl, int sign)
        {
            var r = new List<Point3d>();
            for (int i = 0; i < loop.Count; i++)
            {
                Point3d a = loop[i], b = loop[(i + 1) % loop.Count];
                double da = sign * pl.DistanceTo(a), db = sign * pl.DistanceTo(b);
                if (da >= 0) r.Add(a);
                if ((da > 0 && db < 0) || (da < 0 && db > 0)) r.Add(a + (b - a) * (da / (da - db)));
            }
            return r;
        }

        // Triangles (index triples into the returned points) covering a face with holes: each hole is
        // bridged to the nearest outer vertex, then ears are clipped.
        public static List<Point3d> Triangulate(Plane pl, IList<IList<Point3d>> loops, List<int[]> triangles)
        {
            var pts = loops[0].ToList();
            foreach (var hole in loops.Skip(1))
            {
                int hi = 0, oi = 0;
                double best = double.MaxValue;
                for (int i = 0; i < hole.Count; i++)
                    for (int j = 0; j < pts.Count; j++)
                    {
                        double d = hole[i].DistanceTo(pts[j]);
                        if (d < best) { best = d; hi = i; oi = j; }
                    }
                var bridge = new List<Point3d>();
                for (int k = 0; k <= hole.Count; k++) bridge.Add(hole[(hi + k) % hole.Count]);
                bridge.Add(pts[oi]);
                pts.InsertRange(oi + 1, bridge);
            }
            var uv = pts.Select(p => { double u, v; pl.ClosestParameter(p, out u, out v); return new[] { u, v }; }).ToList();
            var idx = Enumerable.Range(0, pts.Count).ToList();
            Func<int, int, int, double> cross = (a, b, c) => (uv[b][0] - uv[a][0]) * (uv[c][1] - uv[a][1]) - (uv[b][1] - uv[a][1]) * (uv[c][0] - uv[a][0]);
            int guard = 0;
            while (idx.Count > 3 && guard++ < 10 * pts.Count)
            {
                bool clipped = false;
                for (int i = 0; i < idx.Count && !clipped; i++)
                {
                    int a = idx[(i + idx.Count - 1) % idx.Count], b = idx[i], c = idx[(i + 1) % idx.Count];
                    if (cross(a, b, c) <= 1e-14) continue;
                    bool ear = true;
                    foreach (int q in idx)
                    {
                        if (q == a || q == b || q == c || pts[q] == pts[a] || pts[q] == pts[b] || pts[q] == pts[c]) continue;
                        if (cross(a, b, q) >= 0 && cross(b, c, q) >= 0 && cross(c, a, q) >= 0) { ear = false; break; }
                    }
                    if (!ear) continue;
                    triangles.Add(new[] { a, b, c });
                    idx.RemoveAt(i);
                    clipped = true;
                }
                if (!clipped) break;
            }
            if (idx.Count == 3 && Math.Abs(cross(idx[0], idx[1], idx[2])) > 1e-14) triangles.Add(idx.ToArray());
            return pts;
        }
    }
}
