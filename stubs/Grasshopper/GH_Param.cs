// Stand-in for Grasshopper's parameters: IGH_Param, GH_Param<T>, GH_PersistentParam<T> and the
// Param_* classes the components register. A parameter holds local (persistent) data, wires to
// source parameters, and collects converted goo into its volatile data tree.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using Grasshopper.Kernel.Data;
using Grasshopper.Kernel.Types;

namespace Grasshopper.Kernel
{
    public enum GH_ParamAccess { item, list, tree }
    public enum GH_DataMapping { None, Flatten, Graft }
    public enum GH_GetterResult { success, cancel }

    public class GH_InstanceDescription
    {
        public GH_InstanceDescription(string name, string nickname, string description, string category, string subCategory)
        {
            Name = name; NickName = nickname; Description = description; Category = category; SubCategory = subCategory;
        }
        public string Name { get; set; }
        public string NickName { get; set; }
        public string Description { get; set; }
        public string Category { get; set; }
        public string SubCategory { get; set; }
    }

    public interface IGH_Param
    {
        string Name { get; set; }
        string NickName { get; set; }
        string Description { get; set; }
        GH_ParamAccess Access { get; set; }
        bool Optional { get; set; }
        GH_DataMapping DataMapping { get; set; }
        IGH_Structure VolatileData { get; }
        IList<IGH_Param> Sources { get; }
        /// <summary>Wires this input to another parameter (typically an earlier component's output).</summary>
        void AddSource(IGH_Param source);
        void RemoveAllSources();
        /// <summary>Replaces the local data (branch {0}) with these values (nulls skipped), converted to the
        /// parameter's goo; ArgumentException when one does not convert.</summary>
        void SetPersistentData(params object[] values);
        /// <summary>Fills VolatileData from the sources, or from the local data when there are none.</summary>
        void CollectData();
        void ClearData();
        /// <summary>Converts the items and appends them at a path of VolatileData (an empty branch when null).</summary>
        void AddVolatileDataList(GH_Path path, IEnumerable data);
    }

    public abstract class GH_Param<T> : GH_ActiveObject, IGH_Param where T : class, IGH_Goo
    {
        internal readonly GH_Structure<T> mLocal = new GH_Structure<T>();
        protected GH_Param(GH_InstanceDescription desc) : base(desc) { }
        /// <summary>
        /// Every parameter built from a name uses that name as its nickname and description. It
        /// also gets category Params and subcategory Primitive. Grasshopper's parameters each carry
        /// their own, for example Point under Params &gt; Geometry.
        /// </summary>
        protected GH_Param(string name) : base(new GH_InstanceDescription(name, name, name, "Params", "Primitive")) { }

        /// <summary>
        /// The id is an MD5 hash of the class's full name, so it changes if the class is renamed or
        /// moved to another namespace. Grasshopper's parameters each declare a fixed Guid.
        /// </summary>
        public override Guid ComponentGuid { get { using (var md5 = MD5.Create()) return new Guid(md5.ComputeHash(Encoding.UTF8.GetBytes(GetType().FullName))); } }
        public GH_ParamAccess Access { get; set; }
        public bool Optional { get; set; }
        public GH_DataMapping DataMapping { get; set; }
        public GH_Structure<T> VolatileData { get; } = new GH_Structure<T>();
        IGH_Structure IGH_Param.VolatileData { get { return VolatileData; } }
        public IList<IGH_Param> Sources { get; } = new List<IGH_Param>();
        public void AddSource(IGH_Param source) { Sources.Add(source); }
        public void RemoveAllSources() { Sources.Clear(); }

        public void SetPersistentData(params object[] values)
        {
            mLocal.Clear();
            if (values != null) foreach (object v in values) if (v != null && !Add(mLocal, new GH_Path(0), v)) throw new ArgumentException(Failed(v));
        }

        public override void ClearData() { base.ClearData(); VolatileData.Clear(); }

        public void CollectData()
        {
            VolatileData.Clear();
            if (Sources.Count == 0)
                for (int i = 0; i < mLocal.PathCount; i++) AddVolatileDataList(mLocal.Paths[i], mLocal.Branches[i]);
            foreach (IGH_Param s in Sources)
                for (int i = 0; i < s.VolatileData.PathCount; i++) AddVolatileDataList(s.VolatileData.Paths[i], s.VolatileData.Branch(i));
            if (DataMapping == GH_DataMapping.None) return;
            var paths = new List<GH_Path>(VolatileData.Paths);
            var branches = new List<List<T>>(VolatileData.Branches);
            VolatileData.Clear();
            for (int i = 0; i < paths.Count; i++)
                for (int j = 0; j < branches[i].Count; j++)
                    VolatileData.Append(branches[i][j], DataMapping == GH_DataMapping.Flatten ? new GH_Path(0) : paths[i].AppendElement(j));
        }

        public void AddVolatileDataList(GH_Path path, IEnumerable data)
        {
            VolatileData.EnsurePath(path);
            if (data != null) foreach (object o in data) if (!Add(VolatileData, path, o)) (mOwner ?? this).AddRuntimeMessage(GH_RuntimeMessageLevel.Error, Failed(o));
        }

        bool Add(GH_Structure<T> s, GH_Path path, object o)
        {
            T t = null;
            if (o != null && !GH_Convert.ToType(o, out t)) return false;
            s.Append(t, path);
            return true;
        }

        string Failed(object o) { return "Parameter " + NickName + ": data conversion failed from " + (o is IGH_Goo g ? g.TypeName : o.GetType().Name) + " to " + typeof(T).Name; }
    }

    public abstract class GH_PersistentParam<T> : GH_Param<T> where T : class, IGH_Goo
    {
        protected GH_PersistentParam(GH_InstanceDescription desc) : base(desc) { }
        protected GH_PersistentParam(string name) : base(name) { }
        public GH_Structure<T> PersistentData { get { return mLocal; } }
        /// <summary>
        /// Both prompts cancel at once without asking. Grasshopper's persistent parameters ask the
        /// user in Rhino for the value or values.
        /// </summary>
        protected virtual GH_GetterResult Prompt_Singular(ref T value) { return GH_GetterResult.cancel; }
        protected virtual GH_GetterResult Prompt_Plural(ref List<T> values) { return GH_GetterResult.cancel; }
    }
}

namespace Grasshopper.Kernel.Parameters
{
    public class Param_GenericObject : GH_Param<IGH_Goo> { public Param_GenericObject() : base("Generic Data") { } }
    public class Param_Geometry : GH_Param<IGH_Goo> { public Param_Geometry() : base("Geometry") { } }
    public class Param_Number : GH_PersistentParam<GH_Number> { public Param_Number() : base("Number") { } }
    public class Param_String : GH_PersistentParam<GH_String> { public Param_String() : base("Text") { } }
    public class Param_Boolean : GH_PersistentParam<GH_Boolean> { public Param_Boolean() : base("Boolean") { } }
    public class Param_Colour : GH_PersistentParam<GH_Colour> { public Param_Colour() : base("Colour") { } }

    public class Param_Integer : GH_PersistentParam<GH_Integer>
    {
        public Param_Integer() : base("Integer") { }
        /// <summary>The names offered for values of this input.</summary>
        public Dictionary<int, string> NamedValues { get; } = new Dictionary<int, string>();
        public void AddNamedValue(string name, int value) { NamedValues[value] = name; }
    }
}
