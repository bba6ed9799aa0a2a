// Stand-in for Grasshopper's goo types (Grasshopper.Kernel.Types): the wrappers data travels in
// between parameters, with their casts, and the number/integer/text/boolean/colour/object goo.
using System;
using System.Drawing;
using System.Globalization;
using GH_IO.Serialization;

namespace Grasshopper.Kernel.Types
{
    public interface IGH_Goo
    {
        bool IsValid { get; }
        string TypeName { get; }
        string TypeDescription { get; }
        IGH_Goo Duplicate();
        bool CastFrom(object source);
        bool CastTo<Q>(out Q target);
        /// <summary>The wrapped value.</summary>
        object ScriptVariable();
        bool Write(GH_IWriter writer);
        bool Read(GH_IReader reader);
    }

    public abstract class GH_Goo<T> : IGH_Goo
    {
        protected GH_Goo() { }
        protected GH_Goo(T value) { Value = value; }
        public virtual T Value { get; set; }
        public virtual bool IsValid { get { return Value != null; } }
        public abstract string TypeName { get; }
        public abstract string TypeDescription { get; }
        public abstract IGH_Goo Duplicate();
        public override string ToString() { return Value == null ? "Null" : Value.ToString(); }
        public virtual object ScriptVariable() { return Value; }

        /// <summary>Takes a T, or the T inside another goo.</summary>
        public virtual bool CastFrom(object source)
        {
            object v = GH_Convert.Unwrap(source);
            if (v is T t) { Value = t; return true; }
            return false;
        }

        /// <summary>Gives the wrapped value when it is a Q, else a goo Q that accepts this value.</summary>
        public virtual bool CastTo<Q>(out Q target)
        {
            if (Value is Q q) { target = q; return true; }
            return GH_Convert.ToGooType(Value, out target);
        }

        public virtual bool Write(GH_IWriter writer) { return true; }
        public virtual bool Read(GH_IReader reader) { return true; }
    }

    /// <summary>Common part of the goo wrapping a number, text or boolean.</summary>
    public abstract class GH_Primitive<T> : GH_Goo<T>
    {
        protected GH_Primitive() { }
        protected GH_Primitive(T value) : base(value) { }
        public override bool CastFrom(object source)
        {
            T t;
            if (!GH_Convert.ToPrimitive(GH_Convert.Unwrap(source), out t)) return false;
            Value = t;
            return true;
        }
        public override bool CastTo<Q>(out Q target)
        {
            return GH_Convert.ToPrimitive(Value, out target) || GH_Convert.ToGooType(Value, out target);
        }
        public override string ToString() { return GH_Convert.ToText(Value); }
    }

    public class GH_Number : GH_Primitive<double>
    {
        public GH_Number() { }
        public GH_Number(double value) : base(value) { }
        public override IGH_Goo Duplicate() { return new GH_Number(Value); }
        public override bool IsValid { get { return !double.IsNaN(Value); } }
        public override string TypeName { get { return "Number"; } }
        public override string TypeDescription { get { return "A floating point number"; } }
        public override bool Write(GH_IWriter writer) { writer.SetDouble("number", Value); return true; }
        public override bool Read(GH_IReader reader) { Value = reader.GetDouble("number"); return true; }
    }

    public class GH_Integer : GH_Primitive<int>
    {
        public GH_Integer() { }
        public GH_Integer(int value) : base(value) { }
        public override IGH_Goo Duplicate() { return new GH_Integer(Value); }
        public override bool IsValid { get { return true; } }
        public override string TypeName { get { return "Integer"; } }
        public override string TypeDescription { get { return "A whole number"; } }
        public override bool Write(GH_IWriter writer) { writer.SetInt32("number", Value); return true; }
        public override bool Read(GH_IReader reader) { Value = reader.GetInt32("number"); return true; }
    }

    public class GH_String : GH_Primitive<string>
    {
        public GH_String() { }
        public GH_String(string value) : base(value) { }
        public override IGH_Goo Duplicate() { return new GH_String(Value); }
        public override string TypeName { get { return "Text"; } }
        public override string TypeDescription { get { return "A line of text"; } }
        /// <summary>Any value becomes its text; a goo holding an object becomes the goo's text.</summary>
        public override bool CastFrom(object source)
        {
            if (source == null) return false;
            object v = GH_Convert.Unwrap(source);
            Value = v is IConvertible ? GH_Convert.ToText(v) : source.ToString();
            return true;
        }
        public override string ToString() { return Value ?? ""; }
        public override bool Write(GH_IWriter writer) { writer.SetString("text", Value); return true; }
        public override bool Read(GH_IReader reader) { Value = reader.GetString("text"); return true; }
    }

    public class GH_Boolean : GH_Primitive<bool>
    {
        public GH_Boolean() { }
        public GH_Boolean(bool value) : base(value) { }
        public override IGH_Goo Duplicate() { return new GH_Boolean(Value); }
        public override bool IsValid { get { return true; } }
        public override string TypeName { get { return "Boolean"; } }
        public override string TypeDescription { get { return "A true or false value"; } }
        public override bool Write(GH_IWriter writer) { writer.SetBoolean("bool", Value); return true; }
        public override bool Read(GH_IReader reader) { Value = reader.GetBoolean("bool"); return true; }
    }

    /// <summary>
    /// GH_Colour and all the geometry goo keep the base Write and Read. Those store nothing and
    /// report success, so their value does not come back from a chunk. Grasshopper's versions save
    /// their colour or geometry.
    /// </summary>
    public class GH_Colour : GH_Goo<Color>
    {
        public GH_Colour() { }
        public GH_Colour(Color value) : base(value) { }
        public override IGH_Goo Duplicate() { return new GH_Colour(Value); }
        public override bool IsValid { get { return true; } }
        public override string TypeName { get { return "Colour"; } }
        public override string TypeDescription { get { return "An ARGB colour"; } }
        /// <summary>Takes a Color, an ARGB integer or a colour name / #RRGGBB text.</summary>
        public override bool CastFrom(object source)
        {
            object v = GH_Convert.Unwrap(source);
            if (v is Color c) Value = c;
            else if (v is int i) Value = Color.FromArgb(i);
            else if (v is string s) { try { Value = ColorTranslator.FromHtml(s.Trim()); } catch (Exception) { return false; } }
            else return false;
            return true;
        }
        public override string ToString() { return Value.A + "," + Value.R + "," + Value.G + "," + Value.B; }
    }

    /// <summary>Wraps a value no other goo stands for.</summary>
    public class GH_ObjectWrapper : GH_Goo<object>
    {
        public GH_ObjectWrapper() { }
        public GH_ObjectWrapper(object value) : base(value) { }
        public override IGH_Goo Duplicate() { return new GH_ObjectWrapper(Value); }
        public override string TypeName { get { return Value == null ? "Object" : Value.GetType().Name; } }
        public override string TypeDescription { get { return "A wrapped object"; } }
        public override bool CastFrom(object source) { Value = GH_Convert.Unwrap(source); return true; }
    }
}
