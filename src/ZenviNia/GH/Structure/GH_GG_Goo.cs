using System;
using Grasshopper.Kernel.Types;
using ZenviNia.Structure;

namespace ZenviNia.GH.Structure
{
    /// <summary>
    /// Base of the plug-in's goo: carries a model value between components. It casts to and from
    /// its value (or another goo holding it); an enumeration also from its number or name.
    /// </summary>
    public abstract class GH_GG_Goo<T> : GH_Goo<T>
    {
        /// <summary>
        /// The wrapped value, the field behind Value.
        /// </summary>
        public T m_Value;
        protected GH_GG_Goo() { }
        protected GH_GG_Goo(T value) : base(value) { }
        public override T Value { get { return m_Value; } set { m_Value = value; } }

        /// <summary>
        /// The value inside a goo, or the object itself.
        /// </summary>
        protected static object Unwrap(object source) { return source is IGH_Goo g ? g.ScriptVariable() : source; }

        public override bool CastFrom(object source)
        {
            object v = Unwrap(source);
            if (typeof(T).IsEnum && (v is int || v is string))
            {
                try
                {
                    object e = Enum.Parse(typeof(T), v.ToString(), true);
                    if (Enum.IsDefined(typeof(T), e)) { Value = (T)e; return true; }
                }
                catch (ArgumentException) { }
                return false;
            }
            return base.CastFrom(source);
        }

        /// <summary>
        /// A model object shows as its type, id and name.
        /// </summary>
        public override string ToString()
        {
            StructObj o = Value as StructObj;
            return o == null ? base.ToString() : TypeName + " " + o.ID + " " + o.Name;
        }
    }
}
