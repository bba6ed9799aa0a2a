// Stand-in for Grasshopper's document objects and components: GH_DocumentObject, GH_ActiveObject
// (runtime messages), GH_Component with its parameter managers, and IGH_DataAccess. Solve() does
// what Grasshopper does for a component: clear, collect inputs, then call SolveInstance once per
// iteration (item inputs matched longest-list, list inputs per branch, tree inputs whole) and
// collect what it sets into each output's VolatileData.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using GH_IO.Serialization;
using Grasshopper.Kernel.Data;
using Grasshopper.Kernel.Parameters;
using Grasshopper.Kernel.Types;

namespace Grasshopper.Kernel
{
    /// <summary>
    /// Each parameter added through a manager gets the component as its owner, which is how
    /// OnPingDocument climbs from a parameter to the component's document. The data-access object
    /// keeps the current branch, item and target path while it loops, so GetData reads at that
    /// position and SetData and SetDataList write to that path. GetDataTree and SetDataTree work on
    /// whole trees and ignore the position, and all reads use each input's VolatileData as
    /// CollectData left it.
    /// </summary>
    [Flags]
    public enum GH_Exposure
    {
        hidden = -1, primary = 2, secondary = 4, tertiary = 8, quarternary = 16,
        quinary = 32, senary = 64, septenary = 128, obscure = 65536
    }

    /// <summary>
    /// This stub has no Remark level, unlike Grasshopper's enum, which also has Remark, so
    /// RuntimeMessageLevel here can only be Blank, Warning or Error.
    /// </summary>
    public enum GH_RuntimeMessageLevel { Blank, Warning, Error }

    public abstract class GH_DocumentObject
    {
        internal GH_Document mDocument;
        internal GH_ActiveObject mOwner;
        protected GH_DocumentObject(GH_InstanceDescription d)
        {
            Name = d.Name; NickName = d.NickName; Description = d.Description; Category = d.Category; SubCategory = d.SubCategory;
        }
        public Guid InstanceGuid { get; } = Guid.NewGuid();
        public string Name { get; set; }
        public string NickName { get; set; }
        public string Description { get; set; }
        public string Category { get; set; }
        public string SubCategory { get; set; }
        public abstract Guid ComponentGuid { get; }
        public virtual GH_Exposure Exposure { get { return GH_Exposure.primary; } }
        protected virtual Bitmap Icon { get { return null; } }

        /// <summary>The document this object (or its owning component) was added to; null when none.</summary>
        public GH_Document OnPingDocument() { return mDocument ?? mOwner?.OnPingDocument(); }
        /// <summary>Asks the document for a new solution (nothing is drawn or scheduled).</summary>
        public virtual void ExpireSolution(bool recompute) { if (recompute) OnPingDocument()?.NewSolution(false); }
        public virtual void AppendAdditionalMenuItems(ToolStripDropDown menu) { }

        /// <summary>
        /// Only Name and NickName are written and read here, while Grasshopper also stores the
        /// instance id, so an object read back in this stub keeps the new InstanceGuid it was
        /// constructed with.
        /// </summary>
        public virtual bool Write(GH_IWriter writer) { writer.SetString("Name", Name); writer.SetString("NickName", NickName); return true; }
        public virtual bool Read(GH_IReader reader)
        {
            if (reader.ItemExists("Name")) Name = reader.GetString("Name");
            if (reader.ItemExists("NickName")) NickName = reader.GetString("NickName");
            return true;
        }
    }

    public abstract class GH_ActiveObject : GH_DocumentObject
    {
        readonly List<KeyValuePair<GH_RuntimeMessageLevel, string>> mMessages = new List<KeyValuePair<GH_RuntimeMessageLevel, string>>();
        protected GH_ActiveObject(GH_InstanceDescription d) : base(d) { }

        public void AddRuntimeMessage(GH_RuntimeMessageLevel level, string text)
        {
            var m = new KeyValuePair<GH_RuntimeMessageLevel, string>(level, text);
            if (!mMessages.Contains(m)) mMessages.Add(m);
        }
        public IList<string> RuntimeMessages(GH_RuntimeMessageLevel level) { return mMessages.Where(m => m.Key == level).Select(m => m.Value).ToList(); }
        /// <summary>The highest level among the messages (Blank when there are none).</summary>
        public GH_RuntimeMessageLevel RuntimeMessageLevel { get { return mMessages.Count == 0 ? GH_RuntimeMessageLevel.Blank : mMessages.Max(m => m.Key); } }
        public virtual void ClearData() { mMessages.Clear(); }
    }

    public class GH_ComponentParamServer
    {
        public List<IGH_Param> Input { get; } = new List<IGH_Param>();
        public List<IGH_Param> Output { get; } = new List<IGH_Param>();
    }

    public interface IGH_DataAccess
    {
        int Iteration { get; }
        bool GetData<T>(int index, ref T destination);
        bool GetDataList<T>(int index, List<T> list);
        bool GetDataTree<T>(int index, out GH_Structure<T> tree) where T : class, IGH_Goo;
        bool SetData(int index, object data);
        bool SetDataList(int index, IEnumerable data);
        bool SetDataTree(int index, IGH_Structure tree);
        GH_Path ParameterTargetPath(int index);
        void AbortComponentSolution();
    }

    public abstract class GH_Component : GH_ActiveObject
    {
        protected GH_Component(string name, string nickname, string description, string category, string subCategory)
            : base(new GH_InstanceDescription(name, nickname, description, category, subCategory))
        {
            RegisterInputParams(new GH_InputParamManager(this, Params.Input));
            RegisterOutputParams(new GH_OutputParamManager(this, Params.Output));
        }
        public GH_ComponentParamServer Params { get; } = new GH_ComponentParamServer();
        public string Message { get; set; }
        public bool Hidden { get; set; }
        public virtual bool IsBakeCapable { get { return false; } }

        protected abstract void RegisterInputParams(GH_InputParamManager pManager);
        protected abstract void RegisterOutputParams(GH_OutputParamManager pManager);
        protected abstract void SolveInstance(IGH_DataAccess DA);

        public override void ClearData()
        {
            base.ClearData();
            foreach (IGH_Param p in Params.Input.Concat(Params.Output)) p.ClearData();
        }

        /// <summary>Host side: clear, collect the inputs, and solve every iteration into the outputs.
        /// A missing required input gives a warning and no solution; an exception becomes an error message.</summary>
        public void Solve()
        {
            try { ClearData(); }
            catch (Exception e) { AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "ClearData exception: " + e.Message); return; }
            foreach (IGH_Param p in Params.Input) p.CollectData();
            foreach (IGH_Param p in Params.Input)
                if (!p.Optional && p.VolatileData.DataCount == 0)
                {
                    AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, "Input parameter " + p.NickName + " failed to collect data");
                    return;
                }
            new DataAccess(this).Run();
        }

        /// <summary>What the input and output managers share: registering parameters.</summary>
        public abstract class GH_ParamManager
        {
            readonly GH_Component mOwner;
            readonly List<IGH_Param> mList;
            internal GH_ParamManager(GH_Component owner, List<IGH_Param> list) { mOwner = owner; mList = list; }
            public IGH_Param this[int index] { get { return mList[index]; } }
            public IGH_Param Param(int index) { return mList[index]; }
            public int ParamCount { get { return mList.Count; } }

            public int AddParameter(IGH_Param param, string name, string nickname, string description, GH_ParamAccess access)
            {
                param.Name = name; param.NickName = nickname; param.Description = description; param.Access = access;
                if (param is GH_DocumentObject d) d.mOwner = mOwner;
                mList.Add(param);
                return mList.Count - 1;
            }
            /// <summary>Adds a parameter that carries its own name, nickname, description and access.</summary>
            public int AddParameter(IGH_Param param) { return AddParameter(param, param.Name, param.NickName, param.Description, param.Access); }
            public int AddGenericParameter(string name, string nickname, string description, GH_ParamAccess access) { return AddParameter(new Param_GenericObject(), name, nickname, description, access); }
            public int AddNumberParameter(string name, string nickname, string description, GH_ParamAccess access) { return AddParameter(new Param_Number(), name, nickname, description, access); }
            public int AddIntegerParameter(string name, string nickname, string description, GH_ParamAccess access) { return AddParameter(new Param_Integer(), name, nickname, description, access); }
            public int AddBooleanParameter(string name, string nickname, string description, GH_ParamAccess access) { return AddParameter(new Param_Boolean(), name, nickname, description, access); }
            public int AddTextParameter(string name, string nickname, string description, GH_ParamAccess access) { return AddParameter(new Param_String(), name, nickname, description, access); }
            public int AddGeometryParameter(string name, string nickname, string description, GH_ParamAccess access) { return AddParameter(new Param_Geometry(), name, nickname, description, access); }
            public int AddPointParameter(string name, string nickname, string description, GH_ParamAccess access) { return AddParameter(new Param_Point(), name, nickname, description, access); }
            public int AddVectorParameter(string name, string nickname, string description, GH_ParamAccess access) { return AddParameter(new Param_Vector(), name, nickname, description, access); }
            public int AddCurveParameter(string name, string nickname, string description, GH_ParamAccess access) { return AddParameter(new Param_Curve(), name, nickname, description, access); }
            public int AddPlaneParameter(string name, string nickname, string description, GH_ParamAccess access) { return AddParameter(new Param_Plane(), name, nickname, description, access); }
        }

        public class GH_OutputParamManager : GH_ParamManager
        {
            internal GH_OutputParamManager(GH_Component owner, List<IGH_Param> list) : base(owner, list) { }
        }

        /// <summary>Inputs also take a default value (the parameter's persistent data).</summary>
        public class GH_InputParamManager : GH_ParamManager
        {
            internal GH_InputParamManager(GH_Component owner, List<IGH_Param> list) : base(owner, list) { }
            /// <summary>Hides the parameter's preview; nothing is drawn here.</summary>
            public void HideParameter(int index) { }
            public int AddNumberParameter(string name, string nickname, string description, GH_ParamAccess access, double @default) { return Add(new Param_Number(), name, nickname, description, access, @default); }
            public int AddIntegerParameter(string name, string nickname, string description, GH_ParamAccess access, int @default) { return Add(new Param_Integer(), name, nickname, description, access, @default); }
            public int AddBooleanParameter(string name, string nickname, string description, GH_ParamAccess access, bool @default) { return Add(new Param_Boolean(), name, nickname, description, access, @default); }
            public int AddTextParameter(string name, string nickname, string description, GH_ParamAccess access, string @default) { return Add(new Param_String(), name, nickname, description, access, @default); }
            public int AddColourParameter(string name, string nickname, string description, GH_ParamAccess access, Color @default) { return Add(new Param_Colour(), name, nickname, description, access, @default); }
            public int AddPlaneParameter(string name, string nickname, string description, GH_ParamAccess access, Rhino.Geometry.Plane @default) { return Add(new Param_Plane(), name, nickname, description, access, @default); }
            public int AddLineParameter(string name, string nickname, string description, GH_ParamAccess access) { return AddParameter(new Param_Line(), name, nickname, description, access); }

            int Add(IGH_Param p, string name, string nickname, string description, GH_ParamAccess access, object @default)
            {
                p.SetPersistentData(@default);
                return AddParameter(p, name, nickname, description, access);
            }
        }

        sealed class DataAccess : IGH_DataAccess
        {
            readonly GH_Component mC;
            int mBranch, mItem;
            bool mAbort;
            GH_Path mTarget = new GH_Path(0);
            public DataAccess(GH_Component c) { mC = c; }
            public int Iteration { get; private set; }

            public void Run()
            {
                List<IGH_Param> ins = mC.Params.Input;
                int branches = ins.Where(p => p.Access != GH_ParamAccess.tree).Select(p => p.VolatileData.PathCount).DefaultIfEmpty(0).Max();
                for (mBranch = 0; mBranch < Math.Max(1, branches) && !mAbort; mBranch++)
                {
                    IGH_Param most = ins.FirstOrDefault(p => p.Access != GH_ParamAccess.tree && p.VolatileData.PathCount == branches && branches > 0);
                    mTarget = most == null ? new GH_Path(0) : most.VolatileData.Paths[Math.Min(mBranch, branches - 1)];
                    int items = ins.Where(p => p.Access == GH_ParamAccess.item).Select(p => BranchOf(p)?.Count ?? 0).DefaultIfEmpty(1).Max();
                    for (mItem = 0; mItem < Math.Max(1, items) && !mAbort; mItem++, Iteration++)
                    {
                        try { mC.SolveInstance(this); }
                        catch (Exception e) { mC.AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Solution exception: " + e.Message); }
                    }
                }
            }

            IReadOnlyList<IGH_Goo> BranchOf(IGH_Param p)
            {
                IGH_Structure d = p.VolatileData;
                return d.PathCount == 0 ? null : d.Branch(Math.Min(mBranch, d.PathCount - 1));
            }

            bool Convert<T>(IGH_Param p, IGH_Goo g, out T t)
            {
                if (GH_Convert.ToType(g, out t)) return true;
                mC.AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Input " + p.NickName + ": data conversion failed from " + g.TypeName + " to " + typeof(T).Name);
                return false;
            }

            public bool GetData<T>(int index, ref T destination)
            {
                IGH_Param p = mC.Params.Input[index];
                IReadOnlyList<IGH_Goo> b = BranchOf(p);
                IGH_Goo g = b == null || b.Count == 0 ? null : b[Math.Min(mItem, b.Count - 1)];
                T t;
                if (g == null || !Convert(p, g, out t)) return false;
                destination = t;
                return true;
            }

            public bool GetDataList<T>(int index, List<T> list)
            {
                IGH_Param p = mC.Params.Input[index];
                IReadOnlyList<IGH_Goo> b = BranchOf(p);
                if (b == null || b.Count == 0) return false;
                T t;
                foreach (IGH_Goo g in b)
                    if (g != null && Convert(p, g, out t)) list.Add(t);
                return true;
            }

            public bool GetDataTree<T>(int index, out GH_Structure<T> tree) where T : class, IGH_Goo
            {
                IGH_Param p = mC.Params.Input[index];
                tree = new GH_Structure<T>();
                T t;
                for (int i = 0; i < p.VolatileData.PathCount; i++)
                {
                    List<T> branch = tree.EnsurePath(p.VolatileData.Paths[i]);
                    foreach (IGH_Goo g in p.VolatileData.Branch(i))
                        if (g == null) branch.Add(null);
                        else if (Convert(p, g, out t)) branch.Add(t);
                }
                return p.VolatileData.DataCount > 0;
            }

            public bool SetData(int index, object data) { mC.Params.Output[index].AddVolatileDataList(mTarget, new[] { data }); return true; }
            public bool SetDataList(int index, IEnumerable data) { mC.Params.Output[index].AddVolatileDataList(mTarget, data); return true; }
            public bool SetDataTree(int index, IGH_Structure tree)
            {
                if (tree != null)
                    for (int i = 0; i < tree.PathCount; i++) mC.Params.Output[index].AddVolatileDataList(tree.Paths[i], tree.Branch(i));
                return true;
            }
            public GH_Path ParameterTargetPath(int index) { return mTarget; }
            public void AbortComponentSolution() { mAbort = true; }
        }
    }
}
