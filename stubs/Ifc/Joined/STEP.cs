// Stands in for part of the maker's older IFC/STEP library (namespace ZenviNia.IFC): the STEP model
// (STPModelData), the entity base (STPEntity), settings, schema and GlobalId helpers. Compiled into
// the plug-in, since this library's classes and the in-house ZenviNia.IFC classes derive from each
// other; it writes through the STEP core of ZenviNia.Ifc.dll.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ZenviNia.Ifc;
using ZenviNia.STEP;

namespace ZenviNia.IFC
{
	public enum Schema { IFC2x3, IFC4, IFC4A1, IFC2X3 = IFC2x3 }
	public enum PropertyExportMode { None, Default }
	public enum IfcProfileTypeEnum { CURVE, AREA }
	public static class IfcSettings
	{
		/// <summary>Model length unit in metres.</summary>
		public static double ScaleSI = 1, Tolerance = 1e-5;
		/// <summary>Default attaches general profile properties to every profile; off here.</summary>
		public static PropertyExportMode PropertyExport = PropertyExportMode.None;
	}
	public interface IfcInterface { }
	public interface IfcResourceObjectSelect : IfcInterface { }
	public interface IfcPointOrVertexPoint : IfcInterface { }
	public interface IfcStyleAssignmentSelect : IfcInterface { }
	public interface IfcMaterialSelect : IfcInterface { IfcMaterial Material { get; } }
	public static class IfcGuid
	{
		public static string ToIfcGuid(Guid guid) { return ParserSTEP.EncodeGuid(guid); }
		public static Guid FromIfcGUID(string guid) { return ParserSTEP.DecodeGuid(guid); }
	}

	/// <summary>The older model: a database of entities written as one STEP file.</summary>
	public class STPModelData : DatabaseIfc
	{
		public Schema schema;
		public Schema Schema { get { return schema; } }
		public STPModelData(bool generate, Schema schema) : base(schema == Schema.IFC2x3 ? ReleaseVersion.IFC2x3 : ReleaseVersion.IFC4) { this.schema = schema; }
		/// <summary>Entities by step id.</summary>
		public STPModelData allObjects { get { return this; } }
		public new STPModelData Entities { get { return this; } }
		internal Ifc.IfcUnitAssignment mUnits;
		/// <summary>The project's units (metres until a project sets them).</summary>
		public Ifc.IfcUnitAssignment Units { get { return mUnits ?? (mUnits = new Ifc.IfcUnitAssignment(this, Ifc.IfcUnitAssignment.Length.Metre)); } }
		/// <summary>Writes FileName, or model.ifc in the temporary folder when no name is set.</summary>
		public bool WriteFile() { return WriteFile(string.IsNullOrEmpty(FileName) ? Path.Combine(Path.GetTempPath(), "model.ifc") : FileName); }
	}

	/// <summary>An entity of the older library. STPData is its attribute text (subclasses add
	/// ",value" parts to base.STPData()); KeyWord is its entity name.</summary>
	[Step]
	public abstract class STPEntity : BaseClassIfc
	{
		internal string mName;
		protected STPEntity() { }
		protected STPEntity(STPEntity e) { mName = e.mName; }
		protected STPEntity(STPModelData m, List<int> genData) : base(m) { genData?.Add(mStepId); }
		internal STPModelData mModel { get { return mDays as STPModelData; } }
		internal STPModelData model { get { return mModel; } }
		public virtual string Name { get { return mName; } set { mName = value; } }
		public virtual string KeyWord { get { return GetType().Name.ToUpperInvariant(); } }
		internal string mKeyWord { get { return KeyWord; } }
		internal override string StepClassName(ReleaseVersion release) { return KeyWord; }
		protected override string BuildStringSTEP(ReleaseVersion release) { return STPData(); }
		internal virtual string STPData() { return StepAttributes.Write(this, GetType(), mDays == null ? ReleaseVersion.IFC4 : mDays.Release); }
		/// <summary>The attributes a library class adds below an in-house class.</summary>
		internal string OwnData(Type t) { return StepAttributes.Own(this, t, mDays.Release); }
		/// <summary>Removes the entity from its model.</summary>
		public virtual bool Destruct(bool children) { if (mDays != null) mDays.mEntities.TryRemove(mStepId, out _); return true; }
		internal virtual bool isDuplicate(STPEntity e) { return e != null && e.GetType() == GetType(); }
		internal virtual void repair() { }
	}
}
