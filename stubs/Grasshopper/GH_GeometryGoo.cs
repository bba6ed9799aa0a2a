// Stand-in for Grasshopper's geometry goo and parameters: goo wrapping RhinoCommon points, vectors,
// lines, planes, intervals, curves, breps, surfaces and meshes, with the casts between them.
using System;
using System.Globalization;
using System.Linq;
using Rhino.Geometry;

namespace Grasshopper.Kernel.Types
{
    public class GH_Point : GH_Goo<Point3d>
    {
        public GH_Point() { }
        public GH_Point(Point3d value) : base(value) { }
        public override IGH_Goo Duplicate() { return new GH_Point(Value); }
        public override bool IsValid { get { return Value.IsValid; } }
        public override string TypeName { get { return "Point"; } }
        public override string TypeDescription { get { return "A 3D point"; } }
        /// <summary>Takes a Point3d or "x,y,z" text.</summary>
        public override bool CastFrom(object source)
        {
            double[] xyz = GH_GeometryText.Parse(GH_Convert.Unwrap(source), 3);
            if (xyz != null) { Value = new Point3d(xyz[0], xyz[1], xyz[2]); return true; }
            return base.CastFrom(source);
        }
    }

    public class GH_Vector : GH_Goo<Vector3d>
    {
        public GH_Vector() { }
        public GH_Vector(Vector3d value) : base(value) { }
        public override IGH_Goo Duplicate() { return new GH_Vector(Value); }
        public override bool IsValid { get { return Value.IsValid; } }
        public override string TypeName { get { return "Vector"; } }
        public override string TypeDescription { get { return "A 3D vector"; } }
        /// <summary>Takes a Vector3d, "x,y,z" text or a plane (its Z axis, as the decomposers give an orientation).</summary>
        public override bool CastFrom(object source)
        {
            double[] xyz = GH_GeometryText.Parse(GH_Convert.Unwrap(source), 3);
            if (xyz != null) { Value = new Vector3d(xyz[0], xyz[1], xyz[2]); return true; }
            if (GH_Convert.Unwrap(source) is Plane pl) { Value = pl.ZAxis; return true; }
            return base.CastFrom(source);
        }
    }

    public class GH_Line : GH_Goo<Line>
    {
        public GH_Line() { }
        public GH_Line(Line value) : base(value) { }
        public override IGH_Goo Duplicate() { return new GH_Line(Value); }
        public override bool IsValid { get { return Value.IsValid; } }
        public override string TypeName { get { return "Line"; } }
        public override string TypeDescription { get { return "A straight line segment"; } }
        /// <summary>Takes a Line, a LineCurve or "x0,y0,z0,x1,y1,z1" text.</summary>
        public override bool CastFrom(object source)
        {
            object v = GH_Convert.Unwrap(source);
            double[] c = GH_GeometryText.Parse(v, 6);
            if (c != null) Value = new Line(new Point3d(c[0], c[1], c[2]), new Point3d(c[3], c[4], c[5]));
            else if (v is LineCurve lc) Value = lc.Line;
            else return base.CastFrom(source);
            return true;
        }
        /// <summary>Also gives the line as a curve.</summary>
        public override bool CastTo<Q>(out Q target)
        {
            if (typeof(Q).IsAssignableFrom(typeof(LineCurve))) { target = (Q)(object)new LineCurve(Value); return true; }
            return base.CastTo(out target);
        }
    }

    /// <summary>
    /// With no CastFrom override, this goo takes only a Plane or a goo holding one. Grasshopper's
    /// GH_Plane also converts other values, such as a point, which becomes a plane at that point.
    /// </summary>
    public class GH_Plane : GH_Goo<Plane>
    {
        public GH_Plane() { }
        public GH_Plane(Plane value) : base(value) { }
        public override IGH_Goo Duplicate() { return new GH_Plane(Value); }
        public override bool IsValid { get { return Value.IsValid; } }
        public override string TypeName { get { return "Plane"; } }
        public override string TypeDescription { get { return "A plane"; } }
    }

    /// <summary>
    /// This goo takes only an Interval or a goo holding one. Grasshopper's GH_Interval also takes a
    /// number and gives the domain from zero to that number.
    /// </summary>
    public class GH_Interval : GH_Goo<Interval>
    {
        public GH_Interval() { }
        public GH_Interval(Interval value) : base(value) { }
        public override IGH_Goo Duplicate() { return new GH_Interval(Value); }
        public override bool IsValid { get { return Value.IsValid; } }
        public override string TypeName { get { return "Domain"; } }
        public override string TypeDescription { get { return "A numeric interval"; } }
    }

    public class GH_Curve : GH_Goo<Curve>
    {
        public GH_Curve() { }
        public GH_Curve(Curve value) : base(value) { }
        public override IGH_Goo Duplicate() { return new GH_Curve(Value); }
        public override bool IsValid { get { return Value != null && Value.IsValid; } }
        public override string TypeName { get { return "Curve"; } }
        public override string TypeDescription { get { return "A curve"; } }
        /// <summary>Takes a Curve, or a Line as a LineCurve.</summary>
        public override bool CastFrom(object source)
        {
            object v = GH_Convert.Unwrap(source);
            if (v is Line l) { Value = new LineCurve(l); return true; }
            // Arc, Circle and Polyline values are not Curve objects, so here they fall to the base
            // cast and fail. Grasshopper's GH_Curve turns them into curves.
            return base.CastFrom(source);
        }
    }

    public class GH_Brep : GH_Goo<Brep>
    {
        public GH_Brep() { }
        public GH_Brep(Brep value) : base(value) { }
        public override IGH_Goo Duplicate() { return new GH_Brep(Value); }
        public override bool IsValid { get { return Value != null && Value.IsValid; } }
        public override string TypeName { get { return "Brep"; } }
        public override string TypeDescription { get { return "A boundary representation"; } }
        /// <summary>Takes a Brep, or a Surface as a one-face Brep.</summary>
        public override bool CastFrom(object source)
        {
            object v = GH_Convert.Unwrap(source);
            if (v is Surface s) { Value = s.ToBrep(); return Value != null; }
            return base.CastFrom(source);
        }
    }

    /// <summary>
    /// This goo takes only a Surface or a goo holding one. Grasshopper's GH_Surface also takes a
    /// Brep made of a single face.
    /// </summary>
    public class GH_Surface : GH_Goo<Surface>
    {
        public GH_Surface() { }
        public GH_Surface(Surface value) : base(value) { }
        public override IGH_Goo Duplicate() { return new GH_Surface(Value); }
        public override bool IsValid { get { return Value != null && Value.IsValid; } }
        public override string TypeName { get { return "Surface"; } }
        public override string TypeDescription { get { return "A surface"; } }
    }

    /// <summary>
    /// This goo takes only a Mesh or a goo holding one. Grasshopper's GH_Mesh also meshes a Brep
    /// that is cast to it.
    /// </summary>
    public class GH_Mesh : GH_Goo<Mesh>
    {
        public GH_Mesh() { }
        public GH_Mesh(Mesh value) : base(value) { }
        public override IGH_Goo Duplicate() { return new GH_Mesh(Value); }
        public override bool IsValid { get { return Value != null && Value.IsValid; } }
        public override string TypeName { get { return "Mesh"; } }
        public override string TypeDescription { get { return "A polygon mesh"; } }
    }

    static class GH_GeometryText
    {
        /// <summary>The n numbers of text such as "1,2,3" or "{1, 2, 3}"; null when it is not that.</summary>
        internal static double[] Parse(object v, int n)
        {
            if (!(v is string s)) return null;
            string[] parts = s.Trim('{', '}', '(', ')', ' ').Split(',');
            double d;
            double[] r = parts.Select(p => double.TryParse(p, NumberStyles.Float, CultureInfo.InvariantCulture, out d) ? d : double.NaN).ToArray();
            return r.Length == n && r.All(x => !double.IsNaN(x)) ? r : null;
        }
    }
}

namespace Grasshopper.Kernel.Parameters
{
    using Grasshopper.Kernel.Types;
    public class Param_Point : GH_PersistentParam<GH_Point> { public Param_Point() : base("Point") { } }
    public class Param_Vector : GH_PersistentParam<GH_Vector> { public Param_Vector() : base("Vector") { } }
    public class Param_Line : GH_PersistentParam<GH_Line> { public Param_Line() : base("Line") { } }
    public class Param_Plane : GH_PersistentParam<GH_Plane> { public Param_Plane() : base("Plane") { } }
    public class Param_Curve : GH_PersistentParam<GH_Curve> { public Param_Curve() : base("Curve") { } }
}
