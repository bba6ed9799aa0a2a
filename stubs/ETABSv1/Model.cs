// Stands in for the ETABS API's application and model objects (cHelper, cOAPI, cSapModel, cFile,
// cView, cSelect) and holds the in-memory model that every other part of the stand-in reads and
// writes. Values are kept as given, in the present units; changing units converts nothing.
// A saved model file is this stand-in's own XML text, so Save then OpenFile gives the model back.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;

namespace ETABSv1
{
    /// <summary>A named item of the model; X keeps the values of setters that only store.</summary>
    [Serializable]
    internal class Obj
    {
        public string Name = "", Guid = "";
        public List<string> G = new List<string>();
        public bool Sel;
        public Dictionary<string, object[]> X = new Dictionary<string, object[]>();
        internal T V<T>(string key, int i, T d) => X.TryGetValue(key, out object[] a) && a.Length > i && a[i] is T t ? t : d;
    }
    [Serializable] internal class Pt : Obj { public double[] C = new double[3]; public bool[] R = new bool[6]; public double[] K = new double[6]; public bool Special; public string Dia = ""; }
    [Serializable] internal class Fr : Obj { public string I, J, Sec; public double Ang; public bool[] RI = new bool[6], RJ = new bool[6]; public double[] SI = new double[6], SJ = new double[6], Mod = Ones(8); internal static double[] Ones(int n) => Enumerable.Repeat(1.0, n).ToArray(); }
    [Serializable] internal class Ar : Obj { public string[] P; public string Prop, Pier = "None", Spandrel = "None", Dia = "None"; public double Ang; public bool Opening; public double[] Mod = Fr.Ones(10); }
    [Serializable] internal class Lk : Obj { public string I, J, Prop; public double Ang; }
    [Serializable] internal class Mat : Obj { public eMatType T; public double E, U, A, W; }
    [Serializable] internal class Sec : Obj { public int T; public string Mat = "", File = ""; public double[] D = new double[0]; public double[] Mod = Fr.Ones(8); }
    [Serializable] internal class Shl : Obj { public int Kind, Sub; public eShellType Sh; public string Mat = ""; public double Th; public double[] Mod = Fr.Ones(10); }
    [Serializable] internal class Pat : Obj { public eLoadPatternType T; public double SW; }
    [Serializable] internal class Case : Obj { public eLoadCaseType T; public int Sub; public List<string> LT = new List<string>(), LN = new List<string>(); public List<double> SF = new List<double>(); }
    [Serializable] internal class Combo : Obj { public int T; public List<eCNameType> CT = new List<eCNameType>(); public List<string> CN = new List<string>(); public List<double> SF = new List<double>(); }
    [Serializable] internal class Story : Obj { public double Z, H, SpliceH; public bool Master, Splice; public string Similar = ""; }
    /// <summary>One load: K is P (joint force), FP/FD/FT (frame point, distributed, temperature), AU/AT (area uniform, temperature).</summary>
    [Serializable] internal class Ld { public string K, O, Pat, CSys = "Global", S = ""; public int Type = 1, Dir; public double[] V; }
    [Serializable] internal class Tbl { public int Ver = 1; public string[] F = new string[0]; public List<string[]> R = new List<string[]>(); }

    /// <summary>Named items in the order they were added, looked up by name ignoring case.</summary>
    [Serializable]
    internal class Tab<T> : KeyedCollection<string, T> where T : Obj
    {
        public Tab() : base(StringComparer.OrdinalIgnoreCase) { }
        protected override string GetKeyForItem(T i) => i.Name;
        internal T Get(string n) => n != null && Contains(n) ? base[n] : null;
        internal void Rename(T i, string n) { ChangeItemKey(i, n); i.Name = n; }
        internal T Put(T i) { if (Contains(i.Name)) Remove(i.Name); Add(i); return i; }
    }

    /// <summary>The whole model held by one cSapModel.</summary>
    [Serializable]
    internal class Db
    {
        public eUnits Units = eUnits.kip_in_F, Present = eUnits.kip_in_F;
        public string File = "";
        public bool Locked;
        public Tab<Pt> P = new Tab<Pt>();
        public Tab<Fr> F = new Tab<Fr>();
        public Tab<Ar> A = new Tab<Ar>();
        public Tab<Lk> L = new Tab<Lk>();
        public Tab<Mat> M = new Tab<Mat>();
        public Tab<Sec> S = new Tab<Sec>();
        public Tab<Shl> Sh = new Tab<Shl>();
        public Tab<Obj> Piers = new Tab<Obj>(), Spandrels = new Tab<Obj>();
        public Tab<Obj> PL = new Tab<Obj>(), LSpr = new Tab<Obj>(), ASpr = new Tab<Obj>(), Grp = new Tab<Obj>(), Dia = new Tab<Obj>();
        public Tab<Pat> LP = new Tab<Pat>();
        public Tab<Case> LC = new Tab<Case>();
        public Tab<Combo> RC = new Tab<Combo>();
        public Tab<Story> St = new Tab<Story>();
        public double BaseZ;
        public List<Ld> Loads = new List<Ld>();
        public Dictionary<string, Tbl> T = new Dictionary<string, Tbl>(StringComparer.OrdinalIgnoreCase), Ed = new Dictionary<string, Tbl>(StringComparer.OrdinalIgnoreCase);
        /// <summary>Model-wide settings (mass source, active DOF, solver, design preferences ...).</summary>
        public Obj Set = new Obj();
        public List<string> Ran = new List<string>(), NoRun = new List<string>(), OutCase = new List<string>(), OutCombo = new List<string>();
        public bool Designed;

        static readonly Type[] Known = { typeof(double[]), typeof(int[]), typeof(bool[]), typeof(string[]), typeof(eItemType), typeof(object[]) };
        internal void Save(string path) { using (var f = System.IO.File.Create(path)) new DataContractSerializer(typeof(Db), Known).WriteObject(f, this); }
        internal static Db Load(string path)
        {
            Db d;
            using (var f = System.IO.File.OpenRead(path)) d = (Db)new DataContractSerializer(typeof(Db), Known).ReadObject(f);
            d.T = new Dictionary<string, Tbl>(d.T, StringComparer.OrdinalIgnoreCase); d.Ed = new Dictionary<string, Tbl>(StringComparer.OrdinalIgnoreCase);
            return d;
        }

        /// <summary>Length units per metre of the present units, and g in those units.</summary>
        internal double PerMetre { get { string u = Present.ToString(); return u.Contains("_mm_") ? 1000 : u.Contains("_cm_") ? 100 : u.Contains("_in_") ? 1 / 0.0254 : u.Contains("_ft_") ? 1 / 0.3048 : 1; } }
        internal double Gravity => 9.80665 * PerMetre;
        internal IEnumerable<Obj> Objects(int kind) => kind == 1 ? P : kind == 2 ? F : kind == 5 ? A : kind == 7 ? (IEnumerable<Obj>)L : new Obj[0];
    }

    /// <summary>Small helpers shared by the API classes.</summary>
    internal static class U
    {
        internal static int List(IEnumerable<string> names, ref int n, ref string[] a) { a = names.ToArray(); n = a.Length; return 0; }
        /// <summary>The user's name, or when it is empty or in use, the next free number.</summary>
        internal static string Next<T>(Tab<T> t, string user) where T : Obj
        {
            if (!string.IsNullOrEmpty(user) && !t.Contains(user)) return user;
            int i = t.Count + 1;
            while (t.Contains(i.ToString())) i++;
            return i.ToString();
        }
        /// <summary>The items of table t named by an eItemType: the object, the members of a group, or the selected ones.</summary>
        internal static List<T> Items<T>(Tab<T> t, string name, eItemType it) where T : Obj =>
            it == eItemType.Group ? t.Where(o => o.G.Contains(name, StringComparer.OrdinalIgnoreCase)).ToList()
            : it == eItemType.SelectedObjects ? t.Where(o => o.Sel).ToList()
            : t.Get(name) is T o1 ? new List<T> { o1 } : new List<T>();
        internal static int Each<T>(Tab<T> t, string name, eItemType it, Action<T> a) where T : Obj
        {
            var l = Items(t, name, it);
            if (l.Count == 0 && it == eItemType.Objects) return 1;
            l.ForEach(a);
            return 0;
        }
        internal static int Put(Obj o, string key, params object[] v) { if (o == null) return 1; o.X[key] = v; return 0; }
        internal static int Group(Obj o, string g, bool remove, Db d)
        {
            if (o == null || d.Grp.Get(g) == null) return 1;
            o.G.RemoveAll(x => string.Equals(x, g, StringComparison.OrdinalIgnoreCase));
            if (!remove) o.G.Add(d.Grp.Get(g).Name);
            return 0;
        }
        internal static double D(double[] a, int i) => a != null && i < a.Length ? a[i] : 0;
    }

    public interface cHelper
    {
        cOAPI CreateObject(string fullPath);
        cOAPI CreateObjectProgID(string progID);
        cOAPI GetObject(string typeName);
    }
    /// <summary>
    /// Starts the stand-in in-process. CreateObject and CreateObjectProgID make a new instance;
    /// GetObject attaches to the instance started last (ApplicationStart) and not yet exited, or gives null.
    /// </summary>
    public class Helper : cHelper
    {
        internal static cOAPI Running;
        /// <summary>
        /// fullPath is ignored and no program is started here, while in ETABS CreateObject makes
        /// the API object for the program file at that path.
        /// </summary>
        public cOAPI CreateObject(string fullPath) => new cOAPI();
        public cOAPI CreateObjectProgID(string progID) => new cOAPI();
        /// <summary>
        /// typeName is ignored, and the answer is whatever ApplicationStart last recorded; in
        /// ETABS, GetObject attaches to a running program of the given type.
        /// </summary>
        public cOAPI GetObject(string typeName) => Running;
    }

    public class cOAPI
    {
        public cSapModel SapModel { get; } = new cSapModel();
        /// <summary>
        /// Only records this instance so GetObject can return it; in ETABS, ApplicationStart
        /// launches the program window itself.
        /// </summary>
        public int ApplicationStart() { Helper.Running = this; return 0; }
        /// <summary>
        /// Besides the optional save, this only clears Running when it points here; the in-memory
        /// model stays usable afterwards, whereas ETABS closes the program on ApplicationExit.
        /// </summary>
        public int ApplicationExit(bool FileSave) { if (FileSave && SapModel.D.File != "") SapModel.File.Save(); if (Helper.Running == this) Helper.Running = null; return 0; }
        /// <summary>There is no window: Hide and Unhide only succeed.</summary>
        public int Hide() => 0;
        public int Unhide() => 0;
    }

    public class cSapModel
    {
        internal Db D = new Db();
        public cSapModel()
        {
            File = new cFile(this); View = new cView(); SelectObj = new cSelect(this);
            PointObj = new cPointObj(this); FrameObj = new cFrameObj(this); AreaObj = new cAreaObj(this); LinkObj = new cLinkObj(this);
            PropMaterial = new cPropMaterial(this); PropFrame = new cPropFrame(this); PropArea = new cPropArea(this); PropLink = new cPropLink(this);
            PropLineSpring = new cPropLineSpring(this); PropAreaSpring = new cPropAreaSpring(this);
            LoadPatterns = new cLoadPatterns(this); LoadCases = new cLoadCases(this); RespCombo = new cCombo(this);
            GroupDef = new cGroup(this); Story = new cStory(this); Diaphragm = new cDiaphragm(this); GridSys = new cGridSys(this); Func = new cFunction(this);
            Analyze = new cAnalyze(this); Results = new cAnalysisResults(this); DatabaseTables = new cDatabaseTables(this);
            PierLabel = new cPierLabel(this); SpandrelLabel = new cSpandrelLabel(this);
            DesignSteel = new cDesignSteel(this); DesignConcrete = new cDesignConcrete(this); DesignCompositeBeam = new cDesignCompositeBeam(this); DesignShearWall = new cDesignShearWall();
        }
        public cFile File { get; }
        public cView View { get; }
        public cSelect SelectObj { get; }
        public cPointObj PointObj { get; }
        public cFrameObj FrameObj { get; }
        public cAreaObj AreaObj { get; }
        public cLinkObj LinkObj { get; }
        public cPropMaterial PropMaterial { get; }
        public cPropFrame PropFrame { get; }
        public cPropArea PropArea { get; }
        public cPropLink PropLink { get; }
        public cPropLineSpring PropLineSpring { get; }
        public cPropAreaSpring PropAreaSpring { get; }
        public cLoadPatterns LoadPatterns { get; }
        public cLoadCases LoadCases { get; }
        public cCombo RespCombo { get; }
        public cGroup GroupDef { get; }
        public cStory Story { get; }
        public cDiaphragm Diaphragm { get; }
        public cGridSys GridSys { get; }
        public cFunction Func { get; }
        public cAnalyze Analyze { get; }
        public cAnalysisResults Results { get; }
        public cDatabaseTables DatabaseTables { get; }
        public cPierLabel PierLabel { get; }
        public cSpandrelLabel SpandrelLabel { get; }
        public cDesignSteel DesignSteel { get; }
        public cDesignConcrete DesignConcrete { get; }
        public cDesignCompositeBeam DesignCompositeBeam { get; }
        public cDesignShearWall DesignShearWall { get; }

        /// <summary>Reports the stand-in as version 23.0.0.</summary>
        public int GetVersion(ref string Version, ref double MyVersionNumber) { Version = "23.0.0"; MyVersionNumber = 23.0; return 0; }
        public int InitializeNewModel(eUnits Units = eUnits.kip_in_F) { D = new Db { Units = Units, Present = Units }; return 0; }
        public eUnits GetDatabaseUnits() => D.Units;
        public eUnits GetPresentUnits() => D.Present;
        public int SetPresentUnits(eUnits Units) { D.Present = Units; return 0; }
        public int GetPresentUnits_2(ref eForce forceUnits, ref eLength lengthUnits, ref eTemperature temperatureUnits)
        {
            string[] p = D.Present.ToString().Split('_');
            forceUnits = p[0] == "Ton" ? eForce.tonf : (eForce)Enum.Parse(typeof(eForce), p[0]);
            lengthUnits = p[1] == "in" ? eLength.inch : (eLength)Enum.Parse(typeof(eLength), p[1]);
            temperatureUnits = p[2] == "F" ? eTemperature.F : eTemperature.C;
            return 0;
        }
        /// <summary>
        /// Always "Global" in this stub, unlike ETABS, which returns the name of whichever
        /// coordinate system is present.
        /// </summary>
        public string GetPresentCoordSystem() => "Global";
        public string GetModelFilename(bool IncludePath = true) => IncludePath ? D.File : Path.GetFileName(D.File);
        public string GetModelFilepath() => D.File == "" ? "" : Path.GetDirectoryName(D.File);
        public bool GetModelIsLocked() => D.Locked;
        public int SetModelIsLocked(bool Lockit = true) { D.Locked = Lockit; return 0; }
    }

    public class cFile
    {
        readonly cSapModel s;
        internal cFile(cSapModel s) { this.s = s; }
        public int NewBlank() { s.D = new Db { Units = s.D.Units, Present = s.D.Units }; return 0; }
        /// <summary>Opens a file written by Save; any other file gives 1.</summary>
        public int OpenFile(string FileName)
        {
            try { var d = Db.Load(FileName); d.File = Path.GetFullPath(FileName); s.D = d; return 0; }
            catch { return 1; }
        }
        public int Save(string FileName = "")
        {
            if (string.IsNullOrEmpty(FileName)) FileName = s.D.File;
            if (string.IsNullOrEmpty(FileName)) return 1;
            try { s.D.File = Path.GetFullPath(FileName); s.D.Save(s.D.File); return 0; }
            catch { return 1; }
        }
        public int GetFilePath(ref string FilePath) { FilePath = s.GetModelFilepath(); return 0; }
    }

    /// <summary>Nothing is drawn.</summary>
    public class cView
    {
        public int RefreshView(int Window = 0, bool Zoom = true) => 0;
        public int RefreshWindow(int Window = 0) => 0;
    }

    public class cSelect
    {
        readonly cSapModel s;
        internal cSelect(cSapModel s) { this.s = s; }
        IEnumerable<Obj> All() => s.D.P.Cast<Obj>().Concat(s.D.F).Concat(s.D.A).Concat(s.D.L);
        public int All(bool DeSelect = false) { foreach (var o in All()) o.Sel = !DeSelect; return 0; }
        public int ClearSelection() => All(true);
    }
}
