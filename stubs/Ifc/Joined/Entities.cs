// Stands in for part of the maker's older IFC/STEP library (namespace ZenviNia.IFC): rooted
// entities (products, elements, types, spatial structure, site, project, groups, grid, standard
// case members) and relationships. In-house classes of this namespace (IfcBuilding,
// IfcBuildingStorey, IfcSystem, IfcStructuralItem...) derive from these and are built as they are.
using System;
using System.Collections.Generic;
using System.Linq;
using Rhino.Geometry;
using ZenviNia.Ifc;
using ZenviNia.STEP;

namespace ZenviNia.IFC
{
	[Step("GlobalId,$,mName,Description")]
	public abstract class IfcRoot : STPEntity
	{
		public string GlobalId = ParserSTEP.EncodeGuid(System.Guid.NewGuid()), Description;
		public Guid Guid { get { return ParserSTEP.DecodeGuid(GlobalId); } set { GlobalId = ParserSTEP.EncodeGuid(value); } }
		protected IfcRoot() { }
		protected IfcRoot(IfcRoot e) : base(e) { GlobalId = e.GlobalId; Description = e.Description; }
		protected IfcRoot(STPModelData m, List<int> genData) : base(m, genData) { }
	}
	[Step]
	public abstract class IfcObjectDefinition : IfcRoot
	{
		internal List<IfcRelAssigns> assignments = new List<IfcRelAssigns>();
		internal List<IfcRelAssociates> associations = new List<IfcRelAssociates>();
		/// <summary>The aggregations this object is the whole of.</summary>
		internal List<IfcRelAggregates> mChildRelags = new List<IfcRelAggregates>();
		protected IfcObjectDefinition() { }
		protected IfcObjectDefinition(IfcObjectDefinition e) : base(e) { }
		protected IfcObjectDefinition(STPModelData m, List<int> genData) : base(m, genData) { }
		internal IfcMaterialSelect GetMaterialSelect() { return associations.OfType<IfcRelAssociatesMaterial>().Select(r => r.RelatingMaterial).FirstOrDefault(); }
		internal void SetMaterialSelect(IfcMaterialSelect m)
		{
			var r = associations.OfType<IfcRelAssociatesMaterial>().FirstOrDefault();
			if (r != null) r.RelatingMaterial = m; else if (m != null) new IfcRelAssociatesMaterial(m, this);
		}
		/// <summary>Adds a part to this object's aggregation.</summary>
		internal bool addSpatialChild(IfcObjectDefinition o)
		{
			var r = mChildRelags.FirstOrDefault() ?? new IfcRelAggregates(mModel, "", "", this, null);
			if (r.RelatedSpatialElements.Contains(o.Index)) return false;
			r.RelatedSpatialElements.Add(o.Index); return true;
		}
	}
	[Step("ObjectType")]
	public abstract class IfcObject : IfcObjectDefinition
	{
		public string ObjectType;
		internal IfcRelDefinesByType mIsTypedBy;
		protected IfcObject() { }
		protected IfcObject(IfcObject e) : base(e) { ObjectType = e.ObjectType; }
		protected IfcObject(STPModelData m, List<int> genData) : base(m, genData) { }
	}
	[Step("ObjectPlacement,Representation")]
	public abstract class IfcProduct : IfcObject
	{
		public IfcObjectPlacement ObjectPlacement;
		public IfcProductRepresentation Representation;
		public IfcObjectPlacement Placement { get { return ObjectPlacement; } set { ObjectPlacement = value; } }
		protected IfcProduct() { }
		protected IfcProduct(IfcProduct e) : base(e) { ObjectPlacement = e.ObjectPlacement; Representation = e.Representation; }
		/// <summary>A product contained in the container (when spatial), placed relative to it. An
		/// item is wrapped in a topology or shape representation.</summary>
		protected IfcProduct(STPModelData m, IfcProduct container, IfcObjectPlacement placement, IfcRepresentationItem item, List<int> genData)
			: this(m, container, placement, item == null ? null : new IfcProductDefinitionShape("", "", item is IfcTopologicalRepresentationItem ? new IfcTopologyRepresentation(item, "Reference", genData) : (IfcRepresentation)new IfcShapeRepresentation(item, genData), null, genData), genData) { }
		protected IfcProduct(STPModelData m, IfcProduct container, IfcObjectPlacement placement, IfcProductRepresentation representation, List<int> genData) : base(m, genData)
		{
			ObjectPlacement = placement; Representation = representation;
			if (ObjectPlacement == null && container?.ObjectPlacement != null) ObjectPlacement = new IfcLocalPlacement(m, container, null, Plane.WorldXY, genData);
			(container as IfcSpatialStructureElement)?.addElement(this);
		}
		public virtual IfcStructuralAnalysisModel FindStructAnalysisModel(bool strict) { return null; }
		public virtual IfcStructuralAnalysisModel CreateOrFindStructAnalysisModel() { return FindStructAnalysisModel(false); }
		internal static void parseFields(IfcProduct p, List<string> arrFields, ref int ipos) { StepAttributes.Read(p, typeof(IfcProduct), arrFields, ref ipos); }
	}
	[Step("Tag")]
	public abstract class IfcElement : IfcProduct
	{
		public string Tag;
		protected IfcElement() { }
		protected IfcElement(IfcElement e) : base(e) { Tag = e.Tag; }
		protected IfcElement(IfcProduct container, IfcElementType type, IfcObjectPlacement placement, IfcRepresentationItem item, List<int> genData) : base(container.mModel, container, placement, item, genData) { Typed(type, genData); }
		protected IfcElement(IfcProduct container, IfcElementType type, IfcObjectPlacement placement, IfcProductRepresentation rep, List<int> genData) : base(container.mModel, container, placement, rep, genData) { Typed(type, genData); }
		protected IfcElement(IfcProduct container, IfcElementType type, IfcObjectPlacement placement, List<IfcRepresentationItem> items, List<int> genData) : this(container, type, placement, items == null || items.Count == 0 ? null : items[0], genData)
		{
			if (items != null) foreach (var i in items.Skip(1)) Representation.Representations[0].Items.Add(i);
		}
		void Typed(IfcElementType type, List<int> genData) { if (type != null) (type.mObjectTypeOf ?? new IfcRelDefinesByType(type, genData)).Add(this); }
		public IfcMaterialSelect MaterialSelect { get { return GetMaterialSelect() ?? mIsTypedBy?.RelatingType.GetMaterialSelect(); } }
		/// <summary>The first material profile of the element's material.</summary>
		internal IfcMaterialProfile GetMaterialProfile()
		{
			var m = MaterialSelect;
			return m as IfcMaterialProfile ?? (m as IfcMaterialProfileSet ?? (m as IfcMaterialProfileSetUsage)?.ForProfileSet)?.GetMaterialProfile();
		}
		/// <summary>Links the structural member standing for this element (IFC2x3 connection, IFC4 assignment).</summary>
		internal void AssignStructuralMember(IfcStructuralMember member, List<int> genData)
		{
			if (mModel.schema == Schema.IFC2x3) member.mConnectsStructuralElement = new IfcRelConnectsStructuralElement(this, member, genData);
			else new IfcRelAssignsToProduct(this, member, genData);
		}
		internal static void parseFields(IfcElement e, List<string> arrFields, ref int ipos) { StepAttributes.Read(e, typeof(IfcElement), arrFields, ref ipos); }
	}
	[Step]
	public abstract class IfcBuildingElement : IfcElement
	{
		protected IfcBuildingElement() { }
		protected IfcBuildingElement(IfcBuildingElement e) : base(e) { }
		protected IfcBuildingElement(IfcProduct container, IfcElementType type, IfcObjectPlacement placement, List<int> genData) : base(container, type, placement, (IfcRepresentationItem)null, genData) { }
		protected IfcBuildingElement(IfcProduct container, IfcRepresentationItem item, List<int> genData) : base(container, null, null, item, genData) { }
		protected IfcBuildingElement(IfcProduct container, IfcElementType type, IfcObjectPlacement placement, IfcRepresentationItem item, List<int> genData) : base(container, type, placement, item, genData) { }
		protected IfcBuildingElement(IfcProduct container, IfcElementType type, IfcObjectPlacement placement, IfcProductRepresentation rep, List<int> genData) : base(container, type, placement, rep, genData) { }
		internal static void parseFields(IfcBuildingElement e, List<string> arrFields, ref int ipos) { StepAttributes.Read(e, typeof(IfcBuildingElement), arrFields, ref ipos); }
	}
	public enum IfcColumnTypeEnum { COLUMN, PILASTER, USERDEFINED, NOTDEFINED }
	public enum IfcMemberTypeEnum { BRACE, CHORD, COLLAR, MEMBER, MULLION, PLATE, POST, PURLIN, RAFTER, STRINGER, STRUT, STUD, USERDEFINED, NOTDEFINED }
	/// <summary>A linear element along an axis with the profile of its type's material profile set:
	/// an Axis and a SweptSolid body representation. IFC2x3 has no standard case: IfcColumn,
	/// IfcBeam and IfcMember.</summary>
	[Step("PredefinedType@4")]
	public abstract class IfcLinearElement : IfcBuildingElement
	{
		public object PredefinedType;
		protected IfcLinearElement() { }
		protected IfcLinearElement(IfcProduct container, IfcBuildingElementType type, Line axis, Vector3d yAxis, IfcCardinalPointReference point, IfcMaterialProfileSetUsage usage, List<int> genData)
			: base(container, type, new IfcLocalPlacement(container.mModel, null, null, new Plane(axis.From, yAxis, Vector3d.CrossProduct(axis.Direction, yAxis)), genData), (IfcProductRepresentation)null, genData)
		{
			var m = mModel; PredefinedType = (type as IfcTypedElementType)?.Predefined;
			var pl = new Plane(axis.From, yAxis, Vector3d.CrossProduct(axis.Direction, yAxis));
			var reps = new List<IfcRepresentation> { new IfcShapeRepresentation(new IfcPolyline(new List<IfcCartesianPoint> { new IfcCartesianPoint(m, Point3d.Origin, genData), new IfcCartesianPoint(m, new Point3d(0, 0, axis.Length), genData) }, genData), genData) { RepresentationIdentifier = "Axis", RepresentationType = "Curve3D" } };
			var set = usage?.ForProfileSet ?? type?.GetMaterialSelect() as IfcMaterialProfileSet;
			var profile = set?.GetMaterialProfile()?.Profile;
			if (profile != null)
				reps.Add(new IfcShapeRepresentation(new IfcExtrudedAreaSolid(m, profile, new IfcDirection(m, Vector3d.ZAxis), axis.Length, genData), genData));
			Representation = new IfcProductDefinitionShape("", "", reps[0], reps.Count > 1 ? reps[1] : null, genData);
			if (set != null) SetMaterialSelect(usage ?? new IfcMaterialProfileSetUsage(set, point, genData));
		}
		internal override string StepClassName(ReleaseVersion release) { string k = base.StepClassName(release); return release < ReleaseVersion.IFC4 ? k.Replace("STANDARDCASE", "") : k; }
	}
	[Step] public class IfcColumnStandardCase : IfcLinearElement { internal IfcColumnStandardCase() { } public IfcColumnStandardCase(IfcProduct container, IfcBuildingElementType type, Line axis, Vector3d yAxis, IfcCardinalPointReference point, IfcMaterialProfileSetUsage usage, List<int> genData) : base(container, type, axis, yAxis, point, usage, genData) { } }
	[Step] public class IfcBeamStandardCase : IfcLinearElement { internal IfcBeamStandardCase() { } public IfcBeamStandardCase(IfcProduct container, IfcBuildingElementType type, Line axis, Vector3d yAxis, IfcCardinalPointReference point, IfcMaterialProfileSetUsage usage, List<int> genData) : base(container, type, axis, yAxis, point, usage, genData) { } }
	[Step] public class IfcMemberStandardCase : IfcLinearElement { internal IfcMemberStandardCase() { } public IfcMemberStandardCase(IfcProduct container, IfcBuildingElementType type, Line axis, Vector3d yAxis, IfcCardinalPointReference point, IfcMaterialProfileSetUsage usage, List<int> genData) : base(container, type, axis, yAxis, point, usage, genData) { } }

	[Step("ApplicableOccurrence,HasPropertySets")]
	public abstract class IfcTypeObject : IfcObjectDefinition
	{
		public string ApplicableOccurrence;
		public List<STPEntity> HasPropertySets = new List<STPEntity>();
		internal IfcRelDefinesByType mObjectTypeOf;
		protected IfcTypeObject() { }
		protected IfcTypeObject(IfcTypeObject e) : base(e) { }
		protected IfcTypeObject(STPModelData m, string name, List<int> genData) : base(m, genData) { mName = name; }
	}
	[Step("RepresentationMaps,mTag")]
	public abstract class IfcTypeProduct : IfcTypeObject
	{
		public List<IfcRepresentationMap> RepresentationMaps = new List<IfcRepresentationMap>();
		internal string mTag;
		/// <summary>The tag, "$" when unset.</summary>
		public string ElementTag { get { return mTag ?? "$"; } set { mTag = value == "$" ? null : value; } }
		protected IfcTypeProduct() { }
		protected IfcTypeProduct(IfcTypeProduct e) : base(e) { mTag = e.mTag; }
		protected IfcTypeProduct(STPModelData m, string name, List<int> genData) : base(m, name, genData) { }
	}
	[Step("ElementType")]
	public abstract class IfcElementType : IfcTypeProduct
	{
		public string ElementType;
		protected IfcElementType() { }
		protected IfcElementType(IfcElementType e) : base(e) { ElementType = e.ElementType; }
		protected IfcElementType(STPModelData m, string name, List<int> genData) : base(m, name, genData) { }
		/// <summary>An occurrence of this type's mapped representation; none by default.</summary>
		internal virtual IfcElement genMappedItemElement(IfcProduct container, Plane plane, List<int> genData) { return null; }
		internal static void parseFields(IfcElementType t, List<string> arrFields, ref int ipos) { StepAttributes.Read(t, typeof(IfcElementType), arrFields, ref ipos); }
	}
	[Step]
	public abstract class IfcBuildingElementType : IfcElementType
	{
		protected IfcBuildingElementType() { }
		protected IfcBuildingElementType(IfcBuildingElementType e) : base(e) { }
		protected IfcBuildingElementType(STPModelData m, string name, List<int> genData) : base(m, name, genData) { }
		internal static void parseFields(IfcBuildingElementType t, List<string> arrFields, ref int ipos) { StepAttributes.Read(t, typeof(IfcBuildingElementType), arrFields, ref ipos); }
	}
	/// <summary>A type with a predefined type, associated with a material profile set.</summary>
	[Step("Predefined")]
	public abstract class IfcTypedElementType : IfcBuildingElementType
	{
		public object Predefined;
		protected IfcTypedElementType() { }
		protected IfcTypedElementType(string name, IfcMaterialProfileSet set, object type, List<int> genData) : base(set.mModel, name, genData) { Predefined = type; SetMaterialSelect(set); }
	}
	[Step] public class IfcColumnType : IfcTypedElementType { internal IfcColumnType() { } public IfcColumnType(string name, IfcMaterialProfileSet set, IfcColumnTypeEnum type, List<int> genData) : base(name, set, type, genData) { } }
	[Step] public class IfcBeamType : IfcTypedElementType { internal IfcBeamType() { } public IfcBeamType(string name, IfcMaterialProfileSet set, IfcBeamTypeEnum type, List<int> genData) : base(name, set, type, genData) { } }
	[Step] public class IfcMemberType : IfcTypedElementType { internal IfcMemberType() { } public IfcMemberType(string name, IfcMaterialProfileSet set, IfcMemberTypeEnum type, List<int> genData) : base(name, set, type, genData) { } }
	[Step("$")] public class IfcSlabType : IfcBuildingElementType { internal IfcSlabType() { } }
	[Step("$")] public class IfcPlateType : IfcBuildingElementType { internal IfcPlateType() { } }

	public enum IfcElementCompositionEnum { COMPLEX, ELEMENT, PARTIAL }
	[Step("LongName@4")]
	public abstract class IfcSpatialElement : IfcProduct
	{
		public string LongName;
		protected IfcSpatialElement() { }
		protected IfcSpatialElement(IfcSpatialElement e) : base(e) { LongName = e.LongName; }
		protected IfcSpatialElement(STPModelData m, List<int> genData) : base(m, null, null, (IfcProductRepresentation)null, genData) { }
	}
	[Step("LongName@3,CompositionType")]
	public abstract class IfcSpatialStructureElement : IfcSpatialElement
	{
		public IfcElementCompositionEnum CompositionType = IfcElementCompositionEnum.ELEMENT;
		internal List<IfcRelContainedInSpatialStructure> mContainsElements = new List<IfcRelContainedInSpatialStructure>();
		protected IfcSpatialStructureElement() { }
		protected IfcSpatialStructureElement(IfcSpatialStructureElement e) : base(e) { CompositionType = e.CompositionType; }
		protected IfcSpatialStructureElement(STPModelData m, string name, List<int> genData) : base(m, genData) { mName = name; }
		/// <summary>An element placed at the world origin, shaped by the optional item.</summary>
		protected IfcSpatialStructureElement(STPModelData m, string name, IfcRepresentationItem rep, List<int> genData) : this(m, name, genData)
		{
			ObjectPlacement = new IfcLocalPlacement(m, null, null, Plane.WorldXY, genData);
			if (rep != null) Representation = new IfcProductDefinitionShape("", "", new IfcShapeRepresentation(rep, genData), null, genData);
		}
		internal void addElement(IfcProduct p)
		{
			var r = mContainsElements.FirstOrDefault() ?? new IfcRelContainedInSpatialStructure(this);
			if (!r.RelatedElements.Contains(p)) r.RelatedElements.Add(p);
		}
		internal bool addStorey(IfcBuildingStorey storey) { return addSpatialChild(storey); }
		/// <summary>The representation items of the contained products.</summary>
		internal List<IfcRepresentationItem> getShapes()
		{
			return mContainsElements.SelectMany(r => r.RelatedElements).Where(p => p.Representation != null).SelectMany(p => p.Representation.Representations).SelectMany(r => r.Items).ToList();
		}
		/// <summary>Passes the structural analysis of the contents to the model; nothing by default.</summary>
		public virtual void extractStructureAnalysis(ZenviNia.Structure.StructureModel sm, Transform tr) { }
		internal static void parseFields(IfcSpatialStructureElement e, List<string> arrFields, ref int ipos) { StepAttributes.Read(e, typeof(IfcSpatialStructureElement), arrFields, ref ipos); }
	}
	[Step("RefLatitude,RefLongitude,RefElevation,LandTitleNumber,SiteAddress")]
	public class IfcSite : IfcSpatialStructureElement
	{
		public double[] RefLatitude, RefLongitude;
		public double RefElevation = double.NaN;
		public string LandTitleNumber;
		public STPEntity SiteAddress;
		internal IfcSite() { }
		public IfcSite(STPModelData m, string name, List<int> genData) : base(m, name, null, genData) { }
	}
	[Step("$,$")] public class IfcSpace : IfcSpatialStructureElement { internal IfcSpace() { } }
	[Step("LongName,Phase,RepresentationContexts,UnitsInContext")]
	public class IfcProject : IfcObject
	{
		public string LongName, Phase;
		public List<Ifc.IfcRepresentationContext> RepresentationContexts = new List<Ifc.IfcRepresentationContext>();
		public Ifc.IfcUnitAssignment UnitsInContext;
		internal IfcProject() { }
		/// <summary>A project over the site (aggregated into it) in the length unit.</summary>
		public IfcProject(IfcSpatialElement site, string name, ZenviNia.Units.Length length, List<int> genData) : base(site.mModel, genData)
		{
			mName = name;
			RepresentationContexts.Add(mModel.Factory.GeometricRepresentationContext);
			var l = length == ZenviNia.Units.Length.mm ? Ifc.IfcUnitAssignment.Length.Millimetre : length == ZenviNia.Units.Length.cm ? Ifc.IfcUnitAssignment.Length.Centimetre : Ifc.IfcUnitAssignment.Length.Metre;
			UnitsInContext = mModel.mUnits = mModel.mUnits ?? new Ifc.IfcUnitAssignment(mModel, l);
			IfcSettings.ScaleSI = mModel.ScaleSI;
			addSpatialChild(site);
		}
	}
	[Step]
	public abstract class IfcGroup : IfcObject
	{
		public List<IfcRelAssignsToGroup> IsGroupedBy = new List<IfcRelAssignsToGroup>();
		protected IfcGroup() { }
		protected IfcGroup(IfcGroup e) : base(e) { }
		/// <summary>A group with its (empty) assignment of objects.</summary>
		protected IfcGroup(STPModelData m, string name, List<int> genData) : base(m, genData) { mName = name; new IfcRelAssignsToGroup(this, genData); }
		internal static void parseFields(IfcGroup g, List<string> arrFields, ref int ipos) { StepAttributes.Read(g, typeof(IfcGroup), arrFields, ref ipos); }
	}

	[Step("AxisTag,AxisCurve,SameSense")]
	public class IfcGridAxis : STPEntity
	{
		public string AxisTag; public IfcCurve AxisCurve; public bool SameSense = true;
		internal IfcGridAxis() { }
		public IfcGridAxis(STPModelData m, string tag, IfcCurve curve, List<int> genData) : base(m, genData) { AxisTag = tag; AxisCurve = curve; }
	}
	[Step("UAxes,VAxes,WAxes,$@4")]
	public class IfcGrid : IfcProduct
	{
		public List<IfcGridAxis> UAxes = new List<IfcGridAxis>(), VAxes = new List<IfcGridAxis>(), WAxes = new List<IfcGridAxis>();
		internal IfcGrid() { }
		public IfcGrid(IfcProduct host, List<IfcGridAxis> u, List<IfcGridAxis> v, List<IfcGridAxis> w, List<int> genData) : base(host.mModel, host, null, (IfcProductRepresentation)null, genData)
		{
			if (u != null) UAxes.AddRange(u); if (v != null) VAxes.AddRange(v); if (w != null) WAxes.AddRange(w);
		}
	}
	[Step("Purpose,Description,UserDefinedPurpose,InternalLocation,AddressLines,PostalBox,Town,Region,PostalCode,Country")]
	public class IfcPostalAddress : STPEntity
	{
		public IfcAddressTypeEnum? Purpose;
		public string Description, UserDefinedPurpose, InternalLocation, PostalBox, Town, Region, PostalCode, Country;
		public List<string> AddressLines;
		internal IfcPostalAddress() { }
		public IfcPostalAddress(STPModelData m, IfcAddressTypeEnum purpose, string description, string userDefinedPurpose, string internalLocation, List<string> addressLines,
			string postalBox, string town, string region, string postalCode, string country, List<int> genData) : base(m, genData)
		{
			Func<string, string> o = s => string.IsNullOrEmpty(s) ? null : s;
			Purpose = purpose; Description = o(description); UserDefinedPurpose = o(userDefinedPurpose); InternalLocation = o(internalLocation); AddressLines = addressLines;
			PostalBox = o(postalBox); Town = o(town); Region = o(region); PostalCode = o(postalCode); Country = o(country);
		}
	}

	[Step] public abstract class IfcRelationship : IfcRoot { protected IfcRelationship() { } protected IfcRelationship(STPModelData m, List<int> genData) : base(m, genData) { } }
	[Step("RelatedObjects,$")]
	public abstract class IfcRelAssigns : IfcRelationship
	{
		public List<IfcObjectDefinition> RelatedObjects = new List<IfcObjectDefinition>();
		protected IfcRelAssigns() { }
		protected IfcRelAssigns(STPModelData m, List<int> genData) : base(m, genData) { }
		/// <summary>Adds an object to the assignment.</summary>
		public void Assign(IfcObjectDefinition o) { if (!RelatedObjects.Contains(o)) { RelatedObjects.Add(o); o.assignments.Add(this); } }
		internal override bool Omitted { get { return RelatedObjects.Count == 0; } }
		internal override void Relink() { foreach (var o in RelatedObjects) if (!o.assignments.Contains(this)) o.assignments.Add(this); }
	}
	[Step("RelatingGroup")]
	public class IfcRelAssignsToGroup : IfcRelAssigns
	{
		public IfcGroup RelatingGroup;
		internal IfcRelAssignsToGroup() { }
		public IfcRelAssignsToGroup(IfcGroup group, List<int> genData) : base(group.mModel, genData) { RelatingGroup = group; group.IsGroupedBy.Add(this); }
	}
	[Step("RelatingProduct")]
	public class IfcRelAssignsToProduct : IfcRelAssigns
	{
		public IfcProduct RelatingProduct;
		internal IfcRelAssignsToProduct() { }
		public IfcRelAssignsToProduct(IfcProduct product, IfcObjectDefinition related, List<int> genData) : base(product.mModel, genData) { RelatingProduct = product; Assign(related); }
	}
	[Step("RelatedObjects")]
	public abstract class IfcRelAssociates : IfcRelationship
	{
		public List<IfcObjectDefinition> RelatedObjects = new List<IfcObjectDefinition>();
		protected IfcRelAssociates() { }
		protected IfcRelAssociates(STPModelData m, IfcObjectDefinition related) : base(m, null) { RelatedObjects.Add(related); related.associations.Add(this); }
		internal override void Relink() { foreach (var o in RelatedObjects) if (!o.associations.Contains(this)) o.associations.Add(this); }
	}
	[Step("RelatingMaterial")]
	public class IfcRelAssociatesMaterial : IfcRelAssociates
	{
		public IfcMaterialSelect RelatingMaterial;
		internal IfcRelAssociatesMaterial() { }
		public IfcRelAssociatesMaterial(IfcMaterialSelect material, IfcObjectDefinition related) : base(related.mModel, related) { RelatingMaterial = material; }
	}
	/// <summary>The IFC2x3 association of profile properties (IfcRelAssociatesProfileProperties).</summary>
	[Step("RelatingProfileDefinition,$,$")]
	public class IfcRelAssociatesProfileDef : IfcRelAssociates
	{
		public IfcProfileProperties RelatingProfileDefinition;
		internal IfcRelAssociatesProfileDef() { }
		internal override string StepClassName(ReleaseVersion release) { return "IFCRELASSOCIATESPROFILEPROPERTIES"; }
	}
	[Step("RelatingObject,Related")]
	public class IfcRelAggregates : IfcRelationship
	{
		public IfcObjectDefinition RelatingObject;
		/// <summary>Step ids of the parts.</summary>
		public List<int> RelatedSpatialElements = new List<int>();
		List<BaseClassIfc> Related { get { return RelatedSpatialElements.Select(i => mDays[i]).ToList(); } set { RelatedSpatialElements = value.Where(e => e != null).Select(e => e.StepId).ToList(); } }
		internal IfcRelAggregates() { }
		public IfcRelAggregates(STPModelData m, string name, string description, IfcObjectDefinition relating, List<int> genData) : base(m, genData)
		{
			mName = string.IsNullOrEmpty(name) ? null : name; Description = string.IsNullOrEmpty(description) ? null : description; RelatingObject = relating; Relink();
		}
		internal override bool Omitted { get { return RelatedSpatialElements.Count == 0; } }
		internal override void Relink() { if (!RelatingObject.mChildRelags.Contains(this)) RelatingObject.mChildRelags.Add(this); }
	}
	[Step("RelatedElements,RelatingStructure")]
	public class IfcRelContainedInSpatialStructure : IfcRelationship
	{
		public List<IfcProduct> RelatedElements = new List<IfcProduct>();
		public IfcSpatialStructureElement RelatingStructure;
		internal IfcRelContainedInSpatialStructure() { }
		public IfcRelContainedInSpatialStructure(IfcSpatialStructureElement host) : base(host.mModel, null) { RelatingStructure = host; Relink(); }
		internal override void Relink() { if (!RelatingStructure.mContainsElements.Contains(this)) RelatingStructure.mContainsElements.Add(this); }
	}
	[Step("RelatingSystem,RelatedBuildings")]
	public class IfcRelServicesBuildings : IfcRelationship
	{
		public IfcSystem RelatingSystem;
		public List<IfcSpatialElement> RelatedBuildings = new List<IfcSpatialElement>();
		internal IfcRelServicesBuildings() { }
		public IfcRelServicesBuildings(IfcSystem system, IfcSpatialElement building, List<int> genData) : base(system.mModel, genData) { RelatingSystem = system; RelatedBuildings.Add(building); }
		internal IfcSpatialElement getElement() { return RelatedBuildings.FirstOrDefault(); }
	}
	[Step("RelatedObjects,RelatingType")]
	public class IfcRelDefinesByType : IfcRelationship
	{
		public List<IfcObject> RelatedObjects = new List<IfcObject>();
		public IfcTypeObject RelatingType;
		internal IfcRelDefinesByType() { }
		public IfcRelDefinesByType(IfcTypeObject type, List<int> genData) : base(type.mModel, genData) { RelatingType = type; type.mObjectTypeOf = this; }
		internal void Add(IfcObject o) { RelatedObjects.Add(o); o.mIsTypedBy = this; }
		internal override void Relink() { RelatingType.mObjectTypeOf = this; foreach (var o in RelatedObjects) o.mIsTypedBy = this; }
	}
	[Step("RelatingElement,RelatedStructuralMember")]
	public class IfcRelConnectsStructuralElement : IfcRelationship
	{
		public IfcElement RelatingElement;
		public IfcStructuralMember RelatedStructuralMember;
		internal IfcRelConnectsStructuralElement() { }
		public IfcRelConnectsStructuralElement(IfcElement element, IfcStructuralMember member, List<int> genData) : base(element.mModel, genData) { RelatingElement = element; RelatedStructuralMember = member; }
		internal IfcElement getRelatingElement() { return RelatingElement; }
	}
}
