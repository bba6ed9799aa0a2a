// Stand-in for Grasshopper's GH_Convert: converts goo into values (primary: the goo holds that
// type; secondary: it casts to it) and plain values into goo; the casts the parameters and
// IGH_DataAccess apply.
using System;
using System.Drawing;
using System.Globalization;
using Grasshopper.Kernel.Types;
using Rhino.Geometry;

namespace Grasshopper.Kernel
{
    [Flags]
    public enum GH_Conversion { Primary = 1, Secondary = 2, Both = 3 }

    public static class GH_Convert
    {
        public static bool ToPoint3d(IGH_Goo data, ref Point3d p, GH_Conversion c) { return To(data, ref p, c, new GH_Point()); }
        public static bool ToPoint3d_Primary(IGH_Goo data, ref Point3d p) { return To(data, ref p, GH_Conversion.Primary, null); }
        public static bool ToPoint3d_Secondary(IGH_Goo data, ref Point3d p) { return To(data, ref p, GH_Conversion.Secondary, new GH_Point()); }
        public static bool ToVector3d(IGH_Goo data, ref Vector3d v, GH_Conversion c) { return To(data, ref v, c, new GH_Vector()); }
        public static bool ToCurve(IGH_Goo data, ref Curve curve, GH_Conversion c) { return To(data, ref curve, c, new GH_Curve()); }
        public static bool ToBrep(IGH_Goo data, ref Brep brep, GH_Conversion c) { return To(data, ref brep, c, new GH_Brep()); }
        public static bool ToSurface(IGH_Goo data, ref Surface surface, GH_Conversion c) { return To(data, ref surface, c, new GH_Surface()); }
        public static bool ToInt32(IGH_Goo data, out int i, GH_Conversion c) { i = 0; return To(data, ref i, c, new GH_Integer()); }

        /// <summary>Primary: the goo holds a Q. Secondary: the goo casts to Q, or the goo of Q casts from it.</summary>
        static bool To<Q>(IGH_Goo data, ref Q value, GH_Conversion c, IGH_Goo target)
        {
            if (data == null) return false;
            object v = data.ScriptVariable();
            bool ok = (c & GH_Conversion.Primary) != 0 && v is Q;
            if (!ok && (c & GH_Conversion.Secondary) != 0)
            {
                Q q;
                if (data.CastTo(out q)) v = q;
                else if (target.CastFrom(data)) v = target.ScriptVariable();
                ok = v is Q;
            }
            if (ok) value = (Q)v;
            return ok;
        }

        /// <summary>The goo standing for a plain value: numbers, text, booleans, colours and geometry get
        /// their own goo, a goo stays itself, anything else is wrapped.</summary>
        public static IGH_Goo ToGoo(object o)
        {
            switch (o)
            {
                case null: return null;
                case IGH_Goo g: return g;
                case double _: case float _: case decimal _: return new GH_Number(Convert.ToDouble(o));
                case int _: case long _: case short _: case byte _: return new GH_Integer(Convert.ToInt32(o));
                case string s: return new GH_String(s);
                case bool b: return new GH_Boolean(b);
                case Color col: return new GH_Colour(col);
                case Point3d p: return new GH_Point(p);
                case Vector3d v: return new GH_Vector(v);
                case Line l: return new GH_Line(l);
                case Plane pl: return new GH_Plane(pl);
                case Interval i: return new GH_Interval(i);
                case Brep br: return new GH_Brep(br);
                case Surface sf: return new GH_Surface(sf);
                case Curve cv: return new GH_Curve(cv);
                case Mesh m: return new GH_Mesh(m);
                default: return new GH_ObjectWrapper(o);
            }
        }

        /// <summary>The conversion a goo T parameter or a GetData&lt;T&gt; request applies.</summary>
        internal static bool ToType<T>(object o, out T t)
        {
            if (o is T d) { t = d; return true; }
            if (typeof(T) == typeof(IGH_Goo) || typeof(T) == typeof(object)) { t = (T)ToGoo(o); return true; }
            if (o is IGH_Goo g && g.CastTo(out t)) return true;
            return ToGooType(o, out t);
        }

        internal static object Unwrap(object o) { return o is IGH_Goo g ? g.ScriptVariable() : o; }

        internal static string ToText(object v) { return v is IConvertible c ? c.ToString(CultureInfo.InvariantCulture) : v?.ToString(); }

        /// <summary>Numbers, text and booleans into each other (text parsed, numbers rounded to integers).</summary>
        internal static bool ToPrimitive<Q>(object v, out Q t)
        {
            t = default(Q);
            if (v is Q q) { t = q; return true; }
            Type qt = typeof(Q);
            if (!(v is IConvertible) || !(qt.IsPrimitive || qt == typeof(string))) return false;
            try { t = (Q)Convert.ChangeType(v is string s ? s.Trim() : v, qt, CultureInfo.InvariantCulture); return true; }
            catch (Exception) { return false; }
        }

        /// <summary>When Q is a goo type: a new Q that takes the value.</summary>
        internal static bool ToGooType<Q>(object v, out Q t)
        {
            t = default(Q);
            Type qt = typeof(Q);
            if (v == null || !typeof(IGH_Goo).IsAssignableFrom(qt) || qt.IsAbstract || qt.GetConstructor(Type.EmptyTypes) == null) return false;
            var g = (IGH_Goo)Activator.CreateInstance(qt);
            if (!g.CastFrom(v)) return false;
            t = (Q)g;
            return true;
        }
    }
}
