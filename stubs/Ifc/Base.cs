// Stands in for part of the maker's IFC/STEP library: the database of IFC entities (DatabaseIfc),
// the entity base class (BaseClassIfc) and the STEP file they write and read back.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using Newtonsoft.Json.Linq;
using ZenviNia.STEP;

namespace ZenviNia.Ifc
{
	public enum ReleaseVersion { IFC2x3, IFC4, IFC4X1, IFC4X2, IFC4X3 }
	/// <summary>Model view definitions. The order matters: ConvertToIfc raises a view ordered before
	/// Ifc4NotAssigned to it when structural analysis is written.</summary>
	public enum ModelView { Ifc2x3NotAssigned, Ifc2x3Coordination, Ifc4DesignTransfer, Ifc4NotAssigned, Ifc2x3CoordinationView = Ifc2x3Coordination }
	public class DuplicateOptions { }
	public class SetJsonOptions { }

	/// <summary>The STEP attributes a class adds to those of its base, in the order of the IFC
	/// schema: member names, $ (always unset) or * (derived). A suffix @4 keeps an attribute to IFC4
	/// and later, @3 to IFC2x3. A leading ! replaces the inherited list. A class without this
	/// attribute (an in-house subclass) writes and reads its own attributes.</summary>
	[AttributeUsage(AttributeTargets.Class, Inherited = false)]
	public sealed class StepAttribute : Attribute
	{
		public readonly string Spec;
		public StepAttribute(string spec = "") { Spec = spec; }
	}

	[Step]
	public abstract class BaseClassIfc
	{
		internal DatabaseIfc mDays;
		internal int mStepId;
		public int StepId { get { return mStepId; } }
		public int Index { get { return mStepId; } }
		public DatabaseIfc Database { get { return mDays; } }
		protected BaseClassIfc() { }
		protected BaseClassIfc(DatabaseIfc db) { if (db != null) db.Register(this); }
		protected BaseClassIfc(DatabaseIfc db, BaseClassIfc e, DuplicateOptions options) : this(db) { }
		/// <summary>The entity name written in the file; some entities are named differently in IFC2x3.</summary>
		internal virtual string StepClassName(ReleaseVersion release) { return GetType().Name.ToUpperInvariant(); }
		/// <summary>The attributes, comma separated, without the enclosing parentheses.</summary>
		protected virtual string BuildStringSTEP(ReleaseVersion release) { return StepAttributes.Write(this, GetType(), release); }
		/// <summary>Reads the attributes from str at pos (len is the end of the argument text).</summary>
		internal virtual void ParseSTEP(string str, ref int pos, ReleaseVersion release, int len, ConcurrentDictionary<int, BaseClassIfc> dictionary)
		{
			StepAttributes.Read(this, GetType(), str, ref pos, len, release, dictionary);
		}
		internal string StepLine(ReleaseVersion release) { return "#" + mStepId + "= " + StepClassName(release) + "(" + BuildStringSTEP(release) + ");"; }
		/// <summary>An entity left out of the file (an empty relationship).</summary>
		internal virtual bool Omitted { get { return false; } }
		/// <summary>Rebuilds the inverse links after reading.</summary>
		internal virtual void Relink() { }
		internal T validPredefinedType<T>(T value, ReleaseVersion release) { return value; }
		internal virtual void ReadJson(JObject obj) { }
		protected virtual void setJSON(JObject obj, BaseClassIfc host, SetJsonOptions options) { obj["type"] = GetType().Name; }
		public JObject getJson(BaseClassIfc host = null, SetJsonOptions options = null)
		{
			var o = new JObject(); setJSON(o, host, options ?? new SetJsonOptions()); return o;
		}
		public override string ToString() { return mDays == null ? GetType().Name : StepLine(mDays.Release); }
	}

	/// <summary>An entity this library has no class for: its text is kept and written back.</summary>
	public sealed class StepEntityText : BaseClassIfc
	{
		internal string Keyword, Text;
		internal override string StepClassName(ReleaseVersion release) { return Keyword; }
		protected override string BuildStringSTEP(ReleaseVersion release) { return Text; }
		internal override void ParseSTEP(string str, ref int pos, ReleaseVersion release, int len, ConcurrentDictionary<int, BaseClassIfc> dictionary) { Text = str.Substring(pos, len - pos); pos = len; }
	}

	/// <summary>Writes and reads the attributes named by the [Step] lists of a class and its bases.</summary>
	internal static class StepAttributes
	{
		internal sealed class Att
		{
			internal string Lit; internal int Ver; internal FieldInfo F; internal PropertyInfo P;
			internal Type T { get { return F != null ? F.FieldType : P.PropertyType; } }
			internal object Get(object o) { return F != null ? F.GetValue(o) : P.GetValue(o); }
			internal void Set(object o, object v) { if (F != null) F.SetValue(o, v); else P.SetValue(o, v); }
			internal bool In(ReleaseVersion r) { return Ver == 0 || (Ver == 4) == (r >= ReleaseVersion.IFC4); }
		}
		const BindingFlags bf = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		static readonly ConcurrentDictionary<Type, List<Att>> cache = new ConcurrentDictionary<Type, List<Att>>();
		static readonly ConcurrentDictionary<Type, List<Att>> levels = new ConcurrentDictionary<Type, List<Att>>();
		/// <summary>The attributes the [Step] list of y names (null when y has none).</summary>
		internal static List<Att> Level(Type y)
		{
			return levels.GetOrAdd(y, x =>
			{
				var a = x.GetCustomAttribute<StepAttribute>(false);
				if (a == null) return null;
				var l = new List<Att>();
				foreach (var tok in a.Spec.TrimStart('!').Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
				{
					var p = tok.Trim().Split('@');
					var at = new Att { Ver = p.Length > 1 ? int.Parse(p[1]) : 0 };
					if (p[0] == "$" || p[0] == "*") at.Lit = p[0];
					else if ((at.F = x.GetField(p[0], bf)) == null && (at.P = x.GetProperty(p[0], bf)) == null)
						throw new MissingMemberException(x.Name, p[0]);
					l.Add(at);
				}
				return l;
			});
		}
		/// <summary>The attributes of t from the root class down, stopping at the first class
		/// without [Step] (an in-house subclass writes its own).</summary>
		internal static List<Att> Of(Type t)
		{
			return cache.GetOrAdd(t, x =>
			{
				var chain = new List<Type>();
				for (var y = x; y != null && y != typeof(object); y = y.BaseType) chain.Insert(0, y);
				var l = new List<Att>();
				foreach (var y in chain)
				{
					var lv = Level(y);
					if (lv == null) break;
					if (y.GetCustomAttribute<StepAttribute>(false).Spec.StartsWith("!")) l.Clear();
					l.AddRange(lv);
				}
				return l;
			});
		}
		/// <summary>Only the attributes t itself adds, each after a comma (for a library class under an in-house one).</summary>
		internal static string Own(object o, Type t, ReleaseVersion r)
		{
			return string.Concat(Level(t).Where(a => a.In(r)).Select(a => "," + (a.Lit ?? ParserSTEP.Write(a.Get(o)))));
		}
		internal static string Write(object o, Type t, ReleaseVersion r)
		{
			return string.Join(",", Of(t).Where(a => a.In(r)).Select(a => a.Lit ?? ParserSTEP.Write(a.Get(o))));
		}
		internal static void Read(object o, Type t, string s, ref int pos, int len, ReleaseVersion r, IDictionary<int, BaseClassIfc> d)
		{
			foreach (var a in Of(t))
			{
				if (!a.In(r)) continue;
				object v = ParserSTEP.ReadValue(s, ref pos, len);
				if (a.Lit == null && v != ParserSTEP.Derived) a.Set(o, Conv(v, a.T, d));
			}
		}
		/// <summary>Reads the attributes of t from fields already split (the older library's parseFields).</summary>
		internal static void Read(BaseClassIfc o, Type t, List<string> fields, ref int ipos)
		{
			var d = o.mDays == null ? null : o.mDays.mEntities;
			foreach (var a in Of(t))
			{
				if (!a.In(o.mDays == null ? ReleaseVersion.IFC4 : o.mDays.Release) || ipos >= fields.Count) continue;
				string f = fields[ipos++]; int p = 0;
				object v = ParserSTEP.ReadValue(f, ref p, f.Length);
				if (a.Lit == null && v != ParserSTEP.Derived) a.Set(o, Conv(v, a.T, d));
			}
		}
		internal static object Conv(object v, Type t, IDictionary<int, BaseClassIfc> d)
		{
			var u = Nullable.GetUnderlyingType(t) ?? t;
			switch (v)
			{
				case null: return u == typeof(double) ? double.NaN : u == t && u.IsValueType ? Activator.CreateInstance(t) : null;
				case StepRef r: return d != null && d.TryGetValue(r.Id, out var e) && u.IsInstanceOfType(e) ? e : null;
				case StepEnum en: return u == typeof(bool) ? en.Name == "T" : u.IsEnum ? Enum.Parse(u, en.Name, true) : (object)en;
				case double x: return u == typeof(object) ? x : Convert.ChangeType(x, u, CultureInfo.InvariantCulture);
				case List<object> l:
					if (u.IsArray)
					{
						var et = u.GetElementType(); var arr = Array.CreateInstance(et, l.Count);
						for (int i = 0; i < l.Count; i++) arr.SetValue(Conv(l[i], et, d), i);
						return arr;
					}
					if (typeof(IList).IsAssignableFrom(u) && !u.IsInterface)
					{
						var list = (IList)Activator.CreateInstance(u); var et = u.IsGenericType ? u.GetGenericArguments()[0] : typeof(object);
						foreach (var x in l) { var c = Conv(x, et, d); if (c != null) list.Add(c); }
						return list;
					}
					return l;
			}
			return v;
		}
	}

	/// <summary>Creates the shared entities of a database (contexts, origin) and holds its options.</summary>
	public class FactoryIfc
	{
		readonly DatabaseIfc mDb;
		public class FactoryOptions
		{
			/// <summary>This stand-in writes no owner history either way (the attribute is $).</summary>
			public bool GenerateOwnerHistory = false;
		}
		public FactoryOptions Options { get; } = new FactoryOptions();
		internal FactoryIfc(DatabaseIfc db) { mDb = db; }
		IfcGeometricRepresentationContext mContext;
		IfcAxis2Placement3D mWorld;
		readonly Dictionary<IfcGeometricRepresentationSubContext.SubContextIdentifier, IfcGeometricRepresentationSubContext> mSub = new Dictionary<IfcGeometricRepresentationSubContext.SubContextIdentifier, IfcGeometricRepresentationSubContext>();
		internal IfcAxis2Placement3D XYPlanePlacement { get { return mWorld ?? (mWorld = new IfcAxis2Placement3D(new IfcCartesianPoint(mDb, 0, 0, 0))); } }
		/// <summary>The 3D model context every representation belongs to.</summary>
		public IfcGeometricRepresentationContext GeometricRepresentationContext
		{
			get { return mContext ?? (mContext = new IfcGeometricRepresentationContext(mDb, "Model", XYPlanePlacement)); }
		}
		public IfcGeometricRepresentationSubContext SubContext(IfcGeometricRepresentationSubContext.SubContextIdentifier id)
		{
			if (!mSub.TryGetValue(id, out var c)) mSub[id] = c = new IfcGeometricRepresentationSubContext(GeometricRepresentationContext, id);
			return c;
		}
	}

	public partial class DatabaseIfc
	{
		static int sCount;
		public readonly int Id = System.Threading.Interlocked.Increment(ref sCount);
		public ReleaseVersion Release = ReleaseVersion.IFC4;
		public ModelView ModelView = ModelView.Ifc4NotAssigned;
		public double Tolerance = 1e-5, ToleranceAngleRadians = Math.PI / 1800;
		/// <summary>Model length unit in metres (set by the project's units).</summary>
		public double ScaleSI = 1;
		public string FileName = "";
		public FactoryIfc Factory { get; }
		internal readonly ConcurrentDictionary<int, BaseClassIfc> mEntities = new ConcurrentDictionary<int, BaseClassIfc>();
		int mNext;
		public DatabaseIfc(ModelView view)
		{
			ModelView = view;
			Release = view <= ModelView.Ifc2x3Coordination ? ReleaseVersion.IFC2x3 : ReleaseVersion.IFC4;
			Factory = new FactoryIfc(this);
		}
		public DatabaseIfc(ReleaseVersion release) : this(release < ReleaseVersion.IFC4 ? ModelView.Ifc2x3NotAssigned : ModelView.Ifc4NotAssigned) { Release = release; }
		public BaseClassIfc this[int stepId] { get { return mEntities.TryGetValue(stepId, out var e) ? e : null; } }
		public IEnumerable<BaseClassIfc> Entities { get { return mEntities.Values.OrderBy(e => e.mStepId); } }
		internal void Register(BaseClassIfc e) { e.mDays = this; e.mStepId = ++mNext; mEntities[e.mStepId] = e; }

		static readonly string[] viewNames = { "NotAssigned", "CoordinationView_V2.0", "DesignTransferView_V1.0", "NotAssigned" };
		/// <summary>The whole STEP file.</summary>
		public override string ToString()
		{
			var b = new StringBuilder("ISO-10303-21;\r\nHEADER;\r\n");
			b.Append("FILE_DESCRIPTION(('ViewDefinition [" + viewNames[(int)ModelView] + "]'),'2;1');\r\n");
			b.Append("FILE_NAME(" + ParserSTEP.Encode(Path.GetFileName(FileName)) + ",'" + DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture) + "',(''),(''),'ZenviNia IFC stand-in','welreTix','');\r\n");
			b.Append("FILE_SCHEMA(('" + (Release < ReleaseVersion.IFC4 ? "IFC2X3" : Release == ReleaseVersion.IFC4X3 ? "IFC4X3_ADD2" : "IFC4") + "'));\r\nENDSEC;\r\n\r\nDATA;\r\n");
			foreach (var e in Entities.Where(x => !x.Omitted)) b.Append(e.StepLine(Release)).Append("\r\n");
			return b.Append("ENDSEC;\r\n\r\nEND-ISO-10303-21;\r\n").ToString();
		}
		public bool WriteFile(string fileName) { FileName = fileName; File.WriteAllText(fileName, ToString()); return true; }
		public static DatabaseIfc ReadFile(string fileName) { var db = ParseString(File.ReadAllText(fileName)); db.FileName = fileName; return db; }

		static Dictionary<string, Type> sTypes;
		static readonly Dictionary<string, string> sAliases = new Dictionary<string, string> { { "IFCSTRUCTURALPLANARACTION", "IFCSTRUCTURALSURFACEACTION" } };
		static BaseClassIfc Create(string keyword)
		{
			if (sTypes == null)
			{
				var d = new Dictionary<string, Type>();
				foreach (var a in AppDomain.CurrentDomain.GetAssemblies())
				{
					Type[] ts; try { ts = a.GetTypes(); } catch (ReflectionTypeLoadException e) { ts = e.Types.Where(t => t != null).ToArray(); }
					foreach (var t in ts)
						if (t.Namespace == "ZenviNia.Ifc" && !t.IsAbstract && typeof(BaseClassIfc).IsAssignableFrom(t)) d[t.Name.ToUpperInvariant()] = t;
				}
				sTypes = d;
			}
			if (sAliases.TryGetValue(keyword, out var k)) keyword = k;
			return sTypes.TryGetValue(keyword, out var type) && type != typeof(StepEntityText) ? (BaseClassIfc)Activator.CreateInstance(type, true) : new StepEntityText { Keyword = keyword };
		}
		/// <summary>Reads a STEP file's text: every entity of the DATA section, references resolved.</summary>
		public static DatabaseIfc ParseString(string text)
		{
			int h = text.IndexOf("FILE_SCHEMA", StringComparison.Ordinal);
			string schema = h < 0 ? "IFC4" : text.Substring(h, text.IndexOf(';', h) - h).ToUpperInvariant();
			var rel = schema.Contains("IFC2X3") ? ReleaseVersion.IFC2x3 : schema.Contains("IFC4X3") ? ReleaseVersion.IFC4X3 : ReleaseVersion.IFC4;
			var view = rel < ReleaseVersion.IFC4 ? (text.Contains("CoordinationView") ? ModelView.Ifc2x3Coordination : ModelView.Ifc2x3NotAssigned)
				: text.Contains("DesignTransferView") ? ModelView.Ifc4DesignTransfer : ModelView.Ifc4NotAssigned;
			var db = new DatabaseIfc(view) { Release = rel };
			var args = new Dictionary<int, string>();
			int i = text.IndexOf("DATA;", StringComparison.Ordinal) + 5;
			while (i > 4 && i < text.Length)
			{
				int st = i; bool q = false;
				for (; i < text.Length && (q || text[i] != ';'); i++) if (text[i] == '\'') q = !q;
				string s = text.Substring(st, i - st).Trim(); i++;
				if (s.StartsWith("ENDSEC")) break;
				int eq = s.IndexOf('='), op = s.IndexOf('(');
				if (!s.StartsWith("#") || eq < 0 || op < eq) continue;
				int id = int.Parse(s.Substring(1, eq - 1));
				var e = Create(s.Substring(eq + 1, op - eq - 1).Trim());
				e.mDays = db; e.mStepId = id; db.mEntities[id] = e; db.mNext = Math.Max(db.mNext, id);
				args[id] = s.Substring(op + 1, s.LastIndexOf(')') - op - 1);
			}
			foreach (var kv in args) { int p = 0; db.mEntities[kv.Key].ParseSTEP(kv.Value, ref p, rel, kv.Value.Length, db.mEntities); }
			// A relationship whose ends were not read (entities of other classes) links nothing.
			foreach (var e in db.Entities) try { e.Relink(); } catch (NullReferenceException) { }
			return db;
		}
	}

	public static class JsonExtensions
	{
		/// <summary>The token's value as T (default when there is no token).</summary>
		public static T GetValue<T>(this JToken token) { return token == null ? default(T) : token.ToObject<T>(); }
	}

	/// <summary>Entities made once per conversion and shared (slab types by shell id).</summary>
	public class IfcConversionCache
	{
		public Dictionary<int, IfcSlabType> mSlabTypes = new Dictionary<int, IfcSlabType>();
	}
}
