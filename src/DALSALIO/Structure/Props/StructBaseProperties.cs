using System;
using System.Collections.Generic;
using System.Linq;
using ETABSv1;
using Rhino.Geometry;
using ZenviNia.IFC;
using ZenviNia.SectionCatalogue;

namespace ZenviNia.Structure.Props
{
    /// <summary>
    /// Base of every cross-section shape: the section constants in SI (area, shear areas, second
    /// moments about y and z, torsion), the outline drawn in the local YZ plane (width along Y,
    /// depth along Z, centred on the origin) and the definition text Parse reads back
    /// ("R0.4x0.2", or a catalogue section). Used alone it is an explicit section whose constants
    /// are given.
    /// </summary>
    public class StructBaseProperties : IStructProfile
    {
        /// <summary>
        /// A section drawn as a mesh: its face points, end-face quads (four indices each) and side
        /// edges (index pairs).
        /// </summary>
        internal class StructSectMesh
        {
            internal List<Point3d> mFacePoints;
            internal List<int> mFaceConns, mSideConns;
            internal StructSectMesh(List<Point3d> points, List<int> faces, List<int> sides) { mFacePoints = points; mFaceConns = faces; mSideConns = sides; }
        }

        public double A, Asy, Asz, Iyy, Izz, It;
        /// <summary>
        /// Elastic and plastic moduli and radii of gyration about the 2 and 3 axes of a general section.
        /// </summary>
        internal double mS22, mS33, mZ22, mZ33, mR22, mR33;
        internal double _depth, _width;
        internal string mName = "";
        /// <summary>
        /// Designation of a catalogue or outline section; empty for a parametric one.
        /// </summary>
        public string Title = "";
        /// <summary>
        /// mIsCatalogue: read from the section catalogue; _namedProfileMemory: ToString gives the name.
        /// </summary>
        internal bool mIsCatalogue, _namedProfileMemory;
        public bool mIsExplicit;
        internal GeomXsect mGeom;
        /// <summary>
        /// Applied to the outline before its geometry is built (a mirror, a scale).
        /// </summary>
        internal Transform ProfileTransform = Rhino.Geometry.Transform.Identity;

        public StructBaseProperties() { }
        internal StructBaseProperties(string name) { mName = name ?? ""; }

        /// <summary>
        /// Copy of the constants and flags; the geometry is built again when next needed.
        /// </summary>
        internal StructBaseProperties(StructBaseProperties p)
        {
            A = p.A; Asy = p.Asy; Asz = p.Asz; Iyy = p.Iyy; Izz = p.Izz; It = p.It; mS22 = p.mS22; mS33 = p.mS33; mZ22 = p.mZ22; mZ33 = p.mZ33; mR22 = p.mR22; mR33 = p.mR33;
            mName = p.mName; Title = p.Title; mIsCatalogue = p.mIsCatalogue; _namedProfileMemory = p._namedProfileMemory; mIsExplicit = p.mIsExplicit; ProfileTransform = p.ProfileTransform;
        }

        /// <summary>
        /// Explicit section: area, second moments about y (major) and z, torsion and shear areas.
        /// </summary>
        internal StructBaseProperties(string name, double a, double iyy, double izz, double it, double asy, double asz) : this(name)
        {
            A = a; Iyy = iyy; Izz = izz; It = it; Asy = asy; Asz = asz; mIsExplicit = true;
        }

        /// <summary>
        /// General section of the analysis program: depth, width, area, shear areas 2 and 3,
        /// torsion, I22, I33, S22, S33, Z22, Z33, r22, r33 (3 is the major axis).
        /// </summary>
        internal StructBaseProperties(double d, double w, double a, double as2, double as3, double j, double i22, double i33, double s22, double s33, double z22, double z33, double r22, double r33)
            : this("", a, i33, i22, j, as2, as3)
        {
            _depth = d; _width = w; mS22 = s22; mS33 = s33; mZ22 = z22; mZ33 = z33; mR22 = r22; mR33 = r33;
        }

        /// <summary>
        /// Shape code of the definition text; null for a section without sizes.
        /// </summary>
        internal virtual string code { get { return null; } }
        /// <summary>
        /// The sizes written after the code, in the order the constructor takes them.
        /// </summary>
        internal virtual double[] dims { get { return new double[0]; } }
        /// <summary>
        /// The loops of the outline in the YZ plane, outer loop first, with or without the corner
        /// radii; null when there is none.
        /// </summary>
        internal virtual List<Curve> outline(bool fillets) { return null; }

        /// <summary>
        /// A closed polyline in the YZ plane through the (y, z, r) triples; with fillets each corner
        /// is rounded to radius r (in 6 segments).
        /// </summary>
        internal static Curve loop(bool fillets, params double[] yzr)
        {
            int n = yzr.Length / 3;
            Func<int, Point3d> p = i => new Point3d(0, yzr[(i + n) % n * 3], yzr[(i + n) % n * 3 + 1]);
            List<Point3d> pts = new List<Point3d>();
            for (int i = 0; i < n; i++)
            {
                Vector3d u = p(i) - p(i - 1), v = p(i + 1) - p(i);
                u.Unitize(); v.Unitize();
                double r = fillets ? yzr[i * 3 + 2] : 0, d = r * Math.Tan(Math.Acos(Math.Max(-1, Math.Min(1, u * v))) / 2);
                if (d <= 0)
                {
                    pts.Add(p(i));
                    continue;
                }
                Vector3d w = v - (u * v) * u;
                w.Unitize();
                Point3d a = p(i) - u * d, b = p(i) + v * d, c = a + w * r;
                for (int k = 0; k <= 6; k++)
                {
                    Vector3d x = (a - c) * (1 - k / 6.0) + (b - c) * (k / 6.0);
                    x.Unitize();
                    pts.Add(c + x * r);
                }
            }
            pts.Add(pts[0]);
            return new PolylineCurve(pts);
        }

        internal static Curve circle(double d) { return new ArcCurve(new Circle(Plane.WorldYZ, d / 2)); }

        /// <summary>
        /// Reads a definition: the catalogue prefix, then family and size, looks the section up in
        /// the catalogue; otherwise the leading letters name the shape and the numbers after them,
        /// joined by x, are its sizes in metres ("I0.2x0.1x0.0056x0.0085x0.012"). Null when the
        /// text names no shape.
        /// </summary>
        internal static StructBaseProperties Parse(string text)
        {
            string s = (text ?? "").Trim();
            string cat = StringTable.Get(13015);
            if (s.StartsWith(cat, StringComparison.OrdinalIgnoreCase))
                return StructCatalogueCollection.Instance.Find(s.Substring(cat.Length));
            if (s.StartsWith("GEO", StringComparison.OrdinalIgnoreCase))
                return StructPolygonProperties.fromGeo(s);
            int n = 0;
            while (n < s.Length && char.IsLetter(s[n]))
                n++;
            double[] d;
            try { d = s.Substring(n).Split(new[] { 'x', 'X' }, StringSplitOptions.RemoveEmptyEntries).Select(v => double.Parse(v.Trim(), ggBasic.niDOT)).ToArray(); }
            catch (FormatException) { return null; }
            if (d.Length == 0)
                return null;
            Func<int, double> g = i => i < d.Length ? d[i] : 0;
            switch (s.Substring(0, n).ToUpperInvariant())
            {
                case "R": return new StructRectProperties("", g(0), g(1));
                case "I": return new StructIProperties("", g(0), g(1), g(2), g(3), g(4));
                case "TI": return new StructTapIProperties("", g(0), g(1), g(2), g(3), g(4), g(5), g(6));
                case "RHS": return new StructRHSProperties("", g(0), g(1), g(2), g(3), g(4), g(5));
                case "CHS": return new StructCHSProperties("", g(0), g(1));
                case "CIRC": return new StructCircProperties("", g(0));
                case "CH": return new StructChannelProperties("", g(0), g(1), g(2), g(3), g(4), g(5));
                case "DCH": return new StructChannelDoubleProperties("", g(0), g(1), g(2), g(3), g(4), g(5), g(6));
                case "L": return new StructAngleProperties("", g(0), g(1), g(2), g(3), g(4), g(5));
                case "DL": return new StructAngleDoubleProperties("", g(0), g(1), g(2), g(3), g(4));
                case "TT": return new StructTapTeeProperties("", g(0), g(1), g(2), g(3), g(4));
                case "CF": return new StructCProperties("", g(0), g(1), g(2), g(3), g(4));
                case "E": return new StructEllipseProperties("", g(0), g(1));
                case "RR": return new StructRectCircProperties("", g(0), g(1), g(2));
                case "TP": return new StructTaperProperties("", g(0), g(1), g(2));
                case "Z": return new StructZProperties("", g(0), g(1), g(2), g(3), g(4), g(5));
            }
            return null;
        }

        /// <summary>
        /// The name for a named profile, else the definition text Parse reads back.
        /// </summary>
        public override string ToString()
        {
            if (_namedProfileMemory || code == null)
                return _namedProfileMemory ? mName : Title;
            return code + dimsText();
        }

        internal string dimsText() { return string.Join("x", dims.Select(v => v.ToString(ggBasic.ni))); }

        /// <summary>
        /// Fills each constant still zero from the outline: area and second moments exactly for
        /// polygons (curved loops are sampled), torsion by Saint-Venant's A^4 / (4 pi^2 Ip). A loop
        /// starting inside the first loop is a void.
        /// </summary>
        internal virtual void computeAttributes()
        {
            List<Curve> loops = outline(true);
            if (loops == null || loops.Count == 0)
                return;
            List<Polyline> pls = loops.Select(c => { Polyline p; return c.TryGetPolyline(out p) ? p : new Polyline(Enumerable.Range(0, 129).Select(i => c.PointAtNormalizedLength(i / 128.0))); }).ToList();
            double a = 0, sy = 0, sz = 0, iy = 0, iz = 0;
            for (int k = 0; k < pls.Count; k++)
            {
                Polyline pl = pls[k];
                double la = 0, ly = 0, lz = 0, lyy = 0, lzz = 0;
                for (int i = 0; i + 1 < pl.Count; i++)
                {
                    double y0 = pl[i].Y, z0 = pl[i].Z, y1 = pl[i + 1].Y, z1 = pl[i + 1].Z, c = y0 * z1 - y1 * z0;
                    la += c / 2; ly += (y0 + y1) * c / 6; lz += (z0 + z1) * c / 6;
                    lyy += (y0 * y0 + y0 * y1 + y1 * y1) * c / 12; lzz += (z0 * z0 + z0 * z1 + z1 * z1) * c / 12;
                }
                // Solid loops add and voids subtract, whichever way a loop runs.
                double f = (k > 0 && inside(pls[0], pl[0]) ? -1 : 1) * Math.Sign(la);
                a += f * la; sy += f * ly; sz += f * lz; iz += f * lyy; iy += f * lzz;
            }
            if (a <= 0)
                return;
            if (A == 0) A = a;
            if (Iyy == 0) Iyy = iy - sz * sz / a;
            if (Izz == 0) Izz = iz - sy * sy / a;
            if (It == 0) It = Math.Pow(a, 4) / (4 * Math.PI * Math.PI * (iy - sz * sz / a + iz - sy * sy / a));
        }

        /// <summary>
        /// Whether the point lies inside the closed polyline (in Y, Z).
        /// </summary>
        static bool inside(Polyline pl, Point3d p)
        {
            bool c = false;
            for (int i = 0, j = pl.Count - 1; i < pl.Count; j = i++)
                if ((pl[i].Z > p.Z) != (pl[j].Z > p.Z) && p.Y < (pl[j].Y - pl[i].Y) * (p.Z - pl[i].Z) / (pl[j].Z - pl[i].Z) + pl[i].Y)
                    c = !c;
            return c;
        }

        /// <summary>
        /// Builds the geometry of the outline.
        /// </summary>
        public virtual void genGeomXSect(double tol)
        {
            List<Curve> loops = outline(true);
            if (loops != null && loops.Count > 0)
                mGeom = calcXSectFromCurve(loops, outline(false), tol);
        }

        /// <summary>
        /// Geometry of the profile loops (outer first) after ProfileTransform, with the shape's own
        /// mesh bodies when it has them.
        /// </summary>
        internal GeomXsect calcXSectFromCurve(List<Curve> crvs, List<Curve> plain, double tol)
        {
            Func<List<Curve>, List<Curve>> xf = l => l?.Select(c => { Curve d = c.DuplicateCurve(); d.Transform(ProfileTransform); return d; }).ToList();
            Mesh m1 = null, m2 = null, m3 = null, m4 = null;
            GeomXsect geom = meshSection(1.0, ref m1, ref m2, ref m3, ref m4) ? new GeomXsect(mName, m1, m2, m3, m4) : new GeomXsect(mName);
            geom.BuildFromCurves(xf(crvs), xf(plain), tol);
            return geom;
        }

        /// <summary>
        /// Mesh bodies of length len (capped, open, each with and without fillets); false when the
        /// shape has none, and its mesh is then made from its solid.
        /// </summary>
        internal virtual bool meshSection(double len, ref Mesh mesh3d, ref Mesh mesh3dNoCap, ref Mesh mesh3dNoFillet, ref Mesh Mesh3dNoCapNoFillet)
        {
            return false;
        }

        GeomXsect geom()
        {
            if (mGeom == null)
                genGeomXSect(Rhino.RhinoDoc.ActiveDoc.ModelAbsoluteTolerance * GGRhino.GGRhino.mScaleFromCAD);
            return mGeom;
        }

        internal Curve getOuterProfileCurveSI(InsertPoint ip, bool fillets) { return geom()?.GetOuterProfileCurve(ip, fillets); }
        internal List<Curve> getProfileCurvesSI(InsertPoint ip, bool fillets) { return geom()?.getProfileCurves(ip, fillets); }
        internal Brep GetBrep(InsertPoint ip, bool cap, bool fillets) { return geom()?.GetBrep(ip, cap, fillets); }
        internal Brep GetBrepSect(InsertPoint ip, bool fillets) { return geom()?.GetBrepSect(ip, fillets); }

        internal Mesh getMesh(InsertPoint ip, bool cap, bool fillets)
        {
            Mesh mesh = geom()?.GetMesh(ip, cap, fillets);
            Brep brep = mesh == null ? GetBrep(ip, cap, fillets) : null;
            if (brep == null)
                return mesh;
            return MeshFromBrep(brep, MeshingParameters.Minimal) ?? new Mesh();
        }

        /// <summary>
        /// One mesh joining the face meshes Mesh.CreateFromBrep gives; null for a null brep or one
        /// that makes no mesh.
        /// </summary>
        protected static Mesh MeshFromBrep(Brep br, MeshingParameters mp)
        {
            if (br == null) return null;
            Mesh[] ms = Mesh.CreateFromBrep(br, mp);
            if (ms == null || ms.Length == 0) return null;
            Mesh m = new Mesh();
            foreach (Mesh mi in ms) m.Append(mi);
            return m;
        }

        internal double getDepth() { return _depth; }
        internal double getWidth() { return _width; }

        /// <summary>
        /// Turns the outline (e.g. a mirror); built geometry is built again.
        /// </summary>
        internal void Transform(Transform xform)
        {
            ProfileTransform = xform * ProfileTransform;
            if (mGeom != null)
            {
                mGeom = null;
                geom();
            }
        }

        /// <summary>
        /// This section with every size times s: a shape through its definition, others through
        /// the outline transform and the constants.
        /// </summary>
        public virtual StructBaseProperties scale(double s)
        {
            if (code != null)
                return Parse(code + string.Join("x", dims.Select(v => (v * s).ToString(ggBasic.niDOT))));
            StructBaseProperties p = (StructBaseProperties)MemberwiseClone();
            double s2 = s * s, s3 = s2 * s, s4 = s3 * s;
            p.mGeom = null; p.ProfileTransform = Rhino.Geometry.Transform.Scale(Point3d.Origin, s) * ProfileTransform;
            p._depth *= s; p._width *= s; p.mR22 *= s; p.mR33 *= s; p.A *= s2; p.Asy *= s2; p.Asz *= s2;
            p.mS22 *= s3; p.mS33 *= s3; p.mZ22 *= s3; p.mZ33 *= s3; p.Iyy *= s4; p.Izz *= s4; p.It *= s4;
            return p;
        }

        public virtual StructBaseProperties extrapSect2d(double s) { return scale(s); }

        /// <summary>
        /// The section at t between this (0) and sect2 (1), t outside 0..1 extrapolating: sizes
        /// interpolated for two sections of one shape, else the outlines blended.
        /// </summary>
        public virtual StructBaseProperties extrapSect2d(StructBaseProperties sect2, double t)
        {
            return morph2DProfile(sect2, 1 - t, Rhino.RhinoDoc.ActiveDoc.ModelAbsoluteTolerance * GGRhino.GGRhino.mScaleFromCAD);
        }

        /// <summary>
        /// The section at t between sect2 (0) and this (1), t above 1 extrapolating past this: for a
        /// tapered run, a point's distance from sect2's station over the distance between the two
        /// stations. Outlines of different shapes are blended point by point, at points about tol
        /// apart (16 to 256 of them).
        /// </summary>
        internal StructBaseProperties morph2DProfile(StructBaseProperties sect2, double t, double tol)
        {
            if (code != null && code == sect2.code)
                return Parse(code + string.Join("x", dims.Zip(sect2.dims, (a, b) => (b + (a - b) * t).ToString(ggBasic.niDOT))));
            Curve c0 = getOuterProfileCurveSI(InsertPoint.CENTROID, true), c1 = sect2.getOuterProfileCurveSI(InsertPoint.CENTROID, true);
            if (c0 == null || c1 == null)
                return null;
            int n = (int)Math.Min(256, Math.Max(16, Math.Max(c0.GetLength(), c1.GetLength()) / Math.Max(tol, 1e-9)));
            List<Point3d> pts = Enumerable.Range(0, n + 1).Select(i => c0.PointAtNormalizedLength((double)i / n) * t + c1.PointAtNormalizedLength((double)i / n) * (1 - t)).ToList();
            return new StructUserCurveProperties("", new List<Curve> { new PolylineCurve(pts) });
        }

        internal virtual bool compareProfile(IStructProfile other, double tol)
        {
            StructBaseProperties p = other as StructBaseProperties;
            return p != null && compareProfile(p, tol);
        }

        /// <summary>
        /// Same shape and sizes within tol; sections without sizes compare their constants within
        /// the relative tolerance tol.
        /// </summary>
        internal virtual bool compareProfile(StructBaseProperties other, double tol)
        {
            if (other == null || other.GetType() != GetType())
                return false;
            if (code != null)
                return dims.Zip(other.dims, (a, b) => Math.Abs(a - b) < tol).All(x => x);
            computeAttributes();
            other.computeAttributes();
            return new[] { A - other.A, Iyy - other.Iyy, Izz - other.Izz, It - other.It }.Zip(new[] { A, Iyy, Izz, It }, (d, v) => Math.Abs(d) <= tol * Math.Abs(v)).All(x => x);
        }

        /// <summary>
        /// Text of the shape and sizes in the analysis program's record.
        /// </summary>
        internal virtual string getSAPString()
        {
            return "General " + string.Join("x", new[] { A, Iyy, Izz, It }.Select(v => v.ToString(ggBasic.ni)));
        }

        /// <summary>
        /// Writes the section as a general section; lengths are scaled by scaleFac. True when the
        /// analysis program takes it.
        /// </summary>
        internal virtual bool updateCOM(cSapModel model, string name, string material, int c, double scaleFac, string notes, string guid)
        {
            computeAttributes();
            double f = scaleFac, f2 = f * f, f3 = f2 * f, f4 = f3 * f;
            double r22 = mR22 > 0 || A <= 0 ? mR22 : Math.Sqrt(Izz / A), r33 = mR33 > 0 || A <= 0 ? mR33 : Math.Sqrt(Iyy / A);
            double s22 = mS22 > 0 || _width <= 0 ? mS22 : 2 * Izz / _width, s33 = mS33 > 0 || _depth <= 0 ? mS33 : 2 * Iyy / _depth;
            return 0 == model.PropFrame.SetGeneral(name, material, _depth * f, _width * f, A * f2, Asy * f2, Asz * f2, It * f4, Izz * f4, Iyy * f4,
                s22 * f3, s33 * f3, mZ22 * f3, mZ33 * f3, r22 * f, r33 * f, c, notes, guid);
        }

        /// <summary>
        /// The IFC profile of the shape, or of its outline when IFC has no such shape.
        /// </summary>
        internal virtual IfcProfileDef getIFC(STPModelData md, string name, List<int> genData)
        {
            return IfcProfileDef.fromProfile(md, name, this, genData, 1) ?? getIFCOutline(md, name, genData);
        }

        /// <summary>
        /// An arbitrary IFC profile of the outline loops (the YZ plane taken as the profile's XY).
        /// </summary>
        internal IfcProfileDef getIFCOutline(STPModelData md, string name, List<int> genData)
        {
            List<Curve> loops = getProfileCurvesSI(InsertPoint.CENTROID, true);
            if (loops == null || loops.Count == 0)
                return null;
            Transform toXY = Rhino.Geometry.Transform.ChangeBasis(Plane.WorldXY, Plane.WorldYZ);
            List<IfcCurve> ifc = loops.Select(c => { c.Transform(toXY); return (IfcCurve)IfcBoundedCurve.FromCurve(md, c, genData); }).ToList();
            return ifc.Count == 1 ? new IfcArbitraryClosedProfileDef(name, ifc[0], genData) : new IfcArbitraryProfileDefWithVoids(name, ifc[0], ifc.Skip(1).ToList(), genData);
        }
    }
}
