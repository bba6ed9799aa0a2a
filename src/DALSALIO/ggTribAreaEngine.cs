using System;
using System.Collections.Generic;
using System.Linq;
using Rhino.Geometry;
using ZenviNia.Structure;
using ZenviNia.Structure.Elements;
using ZenviNia.Structure.StructLoads;

namespace ZenviNia
{
    /// <summary>
    /// Tributary-area loading: each face of a load surface is shared among its edges (an edge
    /// takes the part of the face nearer to it than to the other sharing edges), the frames lying
    /// along an edge carry its share, and the face loads of each case become frame loads following
    /// the width of the share. Works in model units.
    /// </summary>
    internal class ggTribAreaEngine
    {
        /// <summary>
        /// Shares smaller than the model tolerance squared are dropped.
        /// </summary>
        internal bool plctrim = true;
        readonly List<IStructBeam> mBeams;
        readonly StructureAnalysisModel mModel;
        readonly bool mOneWay, mSupportedOnly, mVarying;
        readonly int mMaxEdges;

        /// <summary>
        /// oneWay: a face spans between its two longest edges only; supportedOnly: edges without a
        /// frame take no share; varying: frame loads follow the width of the share (else one
        /// uniform load of the same total); maxEdges: faces with more edges are left out.
        /// </summary>
        internal ggTribAreaEngine(List<IStructBeam> beams, StructureAnalysisModel model, bool oneWay, bool supportedOnly, bool varying, int maxEdges)
        {
            mBeams = beams; mModel = model; mOneWay = oneWay; mSupportedOnly = supportedOnly; mVarying = varying; mMaxEdges = maxEdges;
        }

        /// <summary>
        /// The frame loads of every case's face loads over every face of loadings (document units,
        /// placed from loadRef onto structRef and scaled by scale); loadDir, when valid, replaces
        /// the face load directions by global components along it; projected loads act per area
        /// seen along the load. Each share's outline and area are added to perims and areas.
        /// </summary>
        internal List<StructLoad> tribgen(List<Brep> loadings, List<StructLoadCase> cases, Plane structRef, Plane loadRef, Vector3d loadDir, bool projected, double scale, List<Curve> perims, List<double> areas)
        {
            var ret = new List<StructLoad>();
            Transform xf = Transform.Scale(Point3d.Origin, scale);
            if (structRef.IsValid && loadRef.IsValid)
                xf = xf * Transform.ChangeBasis(structRef, loadRef);
            double tol = mModel.Tolerance;
            foreach (Brep b in loadings.Where(x => x != null))
                foreach (BrepFace f in b.Faces)
                {
                    List<Point3d> poly = outline(b, f, xf, tol);
                    if (poly == null || poly.Count > mMaxEdges)
                        continue;
                    int n = poly.Count;
                    var nrm = Vector3d.Zero;
                    for (int i = 0; i < n; i++)
                        nrm += Vector3d.CrossProduct(poly[i] - Point3d.Origin, poly[(i + 1) % n] - Point3d.Origin);
                    nrm.Unitize();
                    var dirs = new Vector3d[n];
                    var ins = new Vector3d[n];
                    var frames = new List<IStructBeam>[n];
                    for (int i = 0; i < n; i++)
                    {
                        dirs[i] = poly[(i + 1) % n] - poly[i];
                        dirs[i].Unitize();
                        ins[i] = Vector3d.CrossProduct(nrm, dirs[i]);
                        var seg = new Line(poly[i], poly[(i + 1) % n]);
                        frames[i] = mBeams.Where(e => ends(e).All(p => seg.DistanceTo(p, true) <= tol)).ToList();
                    }
                    var share = Enumerable.Range(0, n).Where(i => !mSupportedOnly || frames[i].Count > 0).ToList();
                    if (mOneWay)
                        share = share.OrderByDescending(i => poly[i].DistanceTo(poly[(i + 1) % n])).Take(2).ToList();
                    foreach (int i in share)
                    {
                        List<Point3d> part = poly;
                        foreach (int j in share.Where(j => j != i))
                            part = clip(part, p => ins[i] * (p - poly[i]) - ins[j] * (p - poly[j]));
                        double area = 0;
                        for (int k = 0; k < part.Count; k++)
                            area += Vector3d.CrossProduct(part[k] - part[0], part[(k + 1) % part.Count] - part[0]) * nrm / 2;
                        if (part.Count < 3 || (plctrim && area < tol * tol))
                            continue;
                        areas.Add(area);
                        perims.Add(new PolylineCurve(part.Concat(new[] { part[0] })));
                        foreach (IStructBeam e in frames[i])
                            load(ret, e, part, poly[i], dirs[i], ins[i], nrm, cases, loadDir, projected);
                    }
                }
            return ret;
        }

        IEnumerable<Point3d> ends(IStructBeam e)
        {
            return new[] { e.NodeA, e.NodeB }.Select(id => mModel.ModelRegistry.Nodes[id]).Select(nd => nd == null ? Point3d.Unset : nd.mModelPt);
        }

        /// <summary>
        /// The outer loop of a face as its corners in order, from its edges; null when they do not
        /// close.
        /// </summary>
        static List<Point3d> outline(Brep b, BrepFace f, Transform xf, double tol)
        {
            var segs = f.AdjacentEdges().Select(k => new Line(xf * b.Edges[k].PointAtStart, xf * b.Edges[k].PointAtEnd)).ToList();
            if (segs.Count < 3)
                return null;
            var pts = new List<Point3d> { segs[0].From };
            Point3d at = segs[0].To;
            segs.RemoveAt(0);
            while (at.DistanceTo(pts[0]) > tol)
            {
                int k = segs.FindIndex(s => s.From.DistanceTo(at) <= tol || s.To.DistanceTo(at) <= tol);
                if (k < 0)
                    return null;
                pts.Add(at);
                at = segs[k].From.DistanceTo(at) <= tol ? segs[k].To : segs[k].From;
                segs.RemoveAt(k);
            }
            return pts;
        }

        /// <summary>
        /// The part of a convex polygon where g is not positive.
        /// </summary>
        static List<Point3d> clip(List<Point3d> poly, Func<Point3d, double> g)
        {
            var res = new List<Point3d>();
            for (int k = 0; k < poly.Count; k++)
            {
                Point3d a = poly[k], c = poly[(k + 1) % poly.Count];
                double ga = g(a), gc = g(c);
                if (ga <= 0)
                    res.Add(a);
                if ((ga < 0 && gc > 0) || (ga > 0 && gc < 0))
                    res.Add(a + (c - a) * (ga / (ga - gc)));
            }
            return res;
        }

        /// <summary>
        /// The loads of a frame along an edge (start o, direction d, into the face u) carrying the
        /// share part: the share's width at its corners and at the frame's ends, times each face
        /// load.
        /// </summary>
        void load(List<StructLoad> ret, IStructBeam e, List<Point3d> part, Point3d o, Vector3d d, Vector3d u, Vector3d nrm, List<StructLoadCase> cases, Vector3d loadDir, bool projected)
        {
            var pe = ends(e).ToArray();
            double ta = d * (pe[0] - o), tb = d * (pe[1] - o), len = Math.Abs(tb - ta);
            if (len <= mModel.Tolerance)
                return;
            var ts = part.Select(p => d * (p - o)).Concat(new[] { ta, tb }).Where(t => t >= Math.Min(ta, tb) && t <= Math.Max(ta, tb)).Distinct().OrderBy(t => Math.Abs(t - ta)).ToList();
            Func<double, double> width = t =>
            {
                var s = new List<double>();
                for (int k = 0; k < part.Count; k++)
                {
                    Point3d a = part[k], c = part[(k + 1) % part.Count];
                    double t0 = d * (a - o), t1 = d * (c - o);
                    if ((t - t0) * (t - t1) <= 0)
                        s.Add(Math.Abs(t1 - t0) < 1e-12 ? u * (a - o) : u * (a + (c - a) * ((t - t0) / (t1 - t0)) - o));
                }
                return s.Count == 0 ? 0 : s.Max() - s.Min();
            };
            var w = ts.Select(width).ToList();
            foreach (StructLoadCase c in cases)
                foreach (StructLoad2DFace fl in c.mFaceLoads)
                {
                    var parts = new List<Tuple<DIRECTION, AxisReference, double>>();
                    if (loadDir.IsValid && !loadDir.IsZero)
                    {
                        var v = loadDir / loadDir.Length;
                        for (int a = 0; a < 3; a++)
                            parts.Add(Tuple.Create((DIRECTION)a, AxisReference.GLOBAL, fl.mLoad * (a == 0 ? v.X : a == 1 ? v.Y : v.Z) * (projected ? Math.Abs(nrm * v) : 1)));
                    }
                    else
                    {
                        int a = fl.mDirection == DIRECTION.GZ ? 2 : (int)fl.mDirection % 3;
                        var v = a == 0 ? Vector3d.XAxis : a == 1 ? Vector3d.YAxis : Vector3d.ZAxis;
                        parts.Add(Tuple.Create(fl.mDirection, fl.mAxisRef, fl.mLoad * (projected && fl.mAxisRef != AxisReference.LOCAL ? Math.Abs(nrm * v) : 1)));
                    }
                    foreach (var q in parts.Where(q => q.Item3 != 0))
                    {
                        if (!mVarying)
                        {
                            double total = 0;
                            for (int k = 0; k + 1 < ts.Count; k++)
                                total += (w[k] + w[k + 1]) / 2 * Math.Abs(ts[k + 1] - ts[k]);
                            ret.Add(new StructLoadBeamUDL(c.ID, e.ID, q.Item2, false, q.Item1, q.Item3 * total / len));
                            continue;
                        }
                        for (int k = 0; k + 1 < ts.Count; k++)
                            ret.Add(new StructLoadBeamTrapezoid(c.ID, e.ID, q.Item2, false, q.Item1, Math.Abs(ts[k] - ta), q.Item3 * w[k], Math.Abs(ts[k + 1] - ta), q.Item3 * w[k + 1]));
                    }
                }
        }
    }
}
