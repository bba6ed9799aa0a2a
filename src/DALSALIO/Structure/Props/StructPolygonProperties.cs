using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Rhino.Geometry;

namespace ZenviNia.Structure.Props
{
    /// <summary>
    /// Polygon section of an outline and its voids; its definition (Title) lists the loops as
    /// "GEO P(m) M(y|z) L(y|z) ..." with M starting each loop.
    /// </summary>
    public class StructPolygonProperties : StructUserCurveProperties
    {
        internal StructPolygonProperties(Polyline outline, double scale) : this(new List<Polyline> { outline }, 0, scale) { }

        /// <summary>
        /// Points are scaled about the origin; points within tol of the previous one, and a closing
        /// point, are dropped.
        /// </summary>
        internal StructPolygonProperties(List<Polyline> loops, double tol, double scale) : base("", clean(loops, tol, scale))
        {
            Title = "GEO P(m)" + string.Concat(mCurves.Select(c => { Polyline pl; c.TryGetPolyline(out pl); return string.Concat(pl.Take(pl.Count - 1).Select((p, i) => (i == 0 ? " M(" : " L(") + p.Y.ToString(ggBasic.niDOT) + "|" + p.Z.ToString(ggBasic.niDOT) + ")")); }));
        }

        static List<Curve> clean(List<Polyline> loops, double tol, double scale)
        {
            List<Curve> curves = new List<Curve>();
            foreach (Polyline pl in loops)
            {
                List<Point3d> pts = new List<Point3d>();
                foreach (Point3d p in pl)
                    if (pts.Count == 0 || pts[pts.Count - 1].DistanceTo(p * scale) > tol)
                        pts.Add(p * scale);
                if (pts.Count > 1 && pts[0].DistanceTo(pts[pts.Count - 1]) <= tol)
                    pts.RemoveAt(pts.Count - 1);
                pts.Add(pts[0]);
                curves.Add(new PolylineCurve(pts));
            }
            return curves;
        }

        /// <summary>
        /// Reads back the Title; null when it holds no point.
        /// </summary>
        internal static StructPolygonProperties fromGeo(string def)
        {
            List<Polyline> loops = new List<Polyline>();
            foreach (Match m in Regex.Matches(def, @"([ML])\(([^|()]+)\|([^|()]+)\)"))
            {
                if (m.Groups[1].Value == "M" || loops.Count == 0)
                    loops.Add(new Polyline());
                loops[loops.Count - 1].Add(new Point3d(0, double.Parse(m.Groups[2].Value, ggBasic.niDOT), double.Parse(m.Groups[3].Value, ggBasic.niDOT)));
            }
            return loops.Count == 0 ? null : new StructPolygonProperties(loops, 0, 1);
        }
    }
}
