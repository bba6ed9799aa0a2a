// Stands in for part of the maker's IFC/STEP library: rooted entities (objects, products,
// elements, spatial structure, project and units, grids, slabs, types, groups) and the
// relationships between them.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;
using Rhino.Geometry;
using ZenviNia.STEP;

namespace ZenviNia.Ifc
{
	[Step("GlobalId,$,Name,Description")]
	public abstract class IfcRoot : BaseClassIfc
	{
		public string GlobalId = ParserSTEP.EncodeGuid(System.Guid.NewGuid()), Name, Description;
		public Guid Guid { get { return ParserSTEP.DecodeGuid(GlobalId); } set { GlobalId = ParserSTEP.EncodeGuid(value); } }
		protected IfcRoot() { }
		protected IfcRoot(DatabaseIfc db) : base(db) { }
		protected IfcRoot(DatabaseIfc db, IfcRoot e, DuplicateOptions options) : base(db, e, options) { GlobalId = e.GlobalId; Name = e.Name; Description = e.Description; }
		internal override void ReadJson(JObject obj)
		{
			base.ReadJson(obj);
			GlobalId = (string)obj["GlobalId"] ?? GlobalId; Name = (string)obj["Name"] ?? Name; Description = (string)obj["Description"] ?? Description;
		}
		protected override void setJSON(JObject obj, BaseClassIfc host, SetJsonOptions options)
		{
			base.setJSON(obj, host, options);
			obj["GlobalId"] = GlobalId;
			if (!string.IsNullOrEmpty(Name)) obj["Name"] = Name;
			if (!string.IsNullOrEmpty(Description)) obj["Description"] = Description;
		}
	}
	[Step]
	public abstract class IfcObjectDefinition : IfcRoot
	{
		public List<IfcRelAssigns> HasAssignments = new List<IfcRelAssigns>();
		public List<IfcRelAssociates> HasAssociations = new List<IfcRelAssociates>();
		public List<IfcRelAggregates> IsDecomposedBy = new List<IfcRelAggregates>();
		protected IfcObjectDefinition() { }
		protected IfcObjectDefinition(DatabaseIfc db) : base(db) { }
		protected IfcObjectDefinition(DatabaseIfc db, IfcObjectDefinition e, DuplicateOptions options) : base(db, e, options) { }
		/// <summary>Adds a part through this object's aggregation.</summary>
		public void AddAggregated(IfcObjectDefinition part) { (IsDecomposedBy.FirstOrDefault() ?? new IfcRelAggregates(this)).RelatedObjects.Add(part); }
		internal IfcMaterialSelect AssociatedMaterial() { return HasAssociations.OfType<IfcRelAssociatesMaterial>().Select(r => r.RelatingMaterial).FirstOrDefault(); }
		internal void Associate(IfcMaterialSelect material) { if (material != null) new IfcRelAssociatesMaterial(material, this); }
	}
	[Step("ObjectType")]
	public abstract class IfcObject : IfcObjectDefinition
	{
		public string ObjectType;
		protected IfcObject() { }
		protected IfcObject(DatabaseIfc db) : base(db) { }
		protected IfcObject(DatabaseIfc db, IfcObject e, DuplicateOptions options) : base(db, e, options) { ObjectType = e.ObjectType; }
	}
	[Step("ObjectPlacement,Representation")]
	public abstract class IfcProduct : IfcObject
	{
		public IfcObjectPlacement ObjectPlacement;
		IfcProductDefinitionShape mRepresentation;
		public IfcProductDefinitionShape Representation
		{
			get { return mRepresentation; }
			set { mRepresentation?.ShapeOfProduct.Remove(this); mRepresentation = value; if (value != null && !value.ShapeOfProduct.Contains(this)) value.ShapeOfProduct.Add(this); }
		}
		public List<IfcRelAssignsToProduct> ReferencedBy = new List<IfcRelAssignsToProduct>();
		protected IfcProduct() { }
		protected IfcProduct(DatabaseIfc db) : base(db) { }
		protected IfcProduct(DatabaseIfc db, IfcProduct e, DuplicateOptions options) : base(db, e, options)
		{
			if (db == e.mDays) { ObjectPlacement = e.ObjectPlacement; Representation = e.Representation; }
		}
	}
	[Step("Tag")]
	public abstract class IfcElement : IfcProduct
	{
		public string Tag;
		internal List<IfcRelConnectsStructuralElement> HasStructuralMember = new List<IfcRelConnectsStructuralElement>();
		protected IfcElement() { }
		protected IfcElement(DatabaseIfc db) : base(db) { }
		/// <summary>Relates a structural member to this element (IFC4 assignment, IFC2x3 connection).</summary>
		public void AddMember(IfcStructuralMember member)
		{
			if (mDays.Release < ReleaseVersion.IFC4) { new IfcRelConnectsStructuralElement(this, member); return; }
			var r = ReferencedBy.FirstOrDefault() ?? new IfcRelAssignsToProduct(this);
			r.RelatedObjects.Add(member); r.Relink();
		}
		public IfcMaterialSelect MaterialSelect() { return AssociatedMaterial() ?? IsTypedBy?.RelatingType.AssociatedMaterial(); }
		internal IfcRelDefinesByType IsTypedBy;
	}
	[Step] public abstract class IfcBuildingElement : IfcElement { protected IfcBuildingElement() { } protected IfcBuildingElement(DatabaseIfc db) : base(db) { } }
	public enum IfcSlabTypeEnum { FLOOR, ROOF, LANDING, BASESLAB, USERDEFINED, NOTDEFINED }
	public enum IfcWallTypeEnum { MOVABLE, PARAPET, PARTITIONING, PLUMBINGWALL, SHEAR, SOLIDWALL, STANDARD, POLYGONAL, ELEMENTEDWALL, USERDEFINED, NOTDEFINED }
	[Step("PredefinedType")]
	public class IfcSlab : IfcBuildingElement
	{
		public IfcSlabTypeEnum? PredefinedType;
		internal IfcSlab() { }
		/// <summary>A slab whose body extrudes the brep's planar faces by the thickness of the type's
		/// layers, starting offset from the faces along their normals. The placement (world when
		/// null) holds the brep's coordinates; with useLayerSetUsage the slab gets a layer set usage
		/// with that offset.</summary>
		public IfcSlab(IfcSpatialElement host, IfcSlabType type, Brep brep, double offset, bool useLayerSetUsage, IfcObjectPlacement placement, IfcRepresentationItem.ConvertCurveOptions options, List<int> ids) : base(host.mDays)
		{
			var db = mDays; var ls = type?.getLayerSet();
			double depth = ls == null ? 0 : ls.TotalThickness;
			ObjectPlacement = placement ?? new IfcLocalPlacement(null, db.Factory.XYPlanePlacement);
			var rep = new IfcShapeRepresentation(db.Factory.SubContext(IfcGeometricRepresentationSubContext.SubContextIdentifier.Body), "Body", "SweptSolid", null);
			foreach (var f in brep.Faces) { var s = IfcExtrudedAreaSolid.FromFace(db, f, offset, depth); if (s != null) rep.Items.Add(s); }
			Representation = new IfcProductDefinitionShape(rep);
			if (type != null) { PredefinedType = type.PredefinedType; type.AddOccurrence(this); }
			if (useLayerSetUsage && ls != null) Associate(new IfcMaterialLayerSetUsage(ls, IfcLayerSetDirectionEnum.AXIS3, IfcDirectionSenseEnum.POSITIVE, offset));
			host.AddElement(this);
			ids?.Add(mStepId);
		}
	}
	[Step("PredefinedType@4")]
	public class IfcWall : IfcBuildingElement
	{
		public IfcWallTypeEnum? PredefinedType;
		internal IfcWall() { }
	}

	/// <summary>A linear element placed on its axis: X along the line from its start, Y toward
	/// yAxis; its representation is the axis line in that placement.</summary>
	public abstract class IfcLinearElement : IfcBuildingElement
	{
		protected IfcLinearElement() { }
		protected IfcLinearElement(IfcSpatialElement host, Line axis, Vector3d yAxis) : base(host.mDays)
		{
			var db = mDays; Vector3d x = axis.Direction;
			ObjectPlacement = new IfcLocalPlacement(host.ObjectPlacement, new IfcAxis2Placement3D(db, new Plane(axis.From, x, yAxis)));
			var line = new IfcPolyline(new[] { new IfcCartesianPoint(db, 0, 0, 0), new IfcCartesianPoint(db, axis.Length, 0, 0) });
			Representation = new IfcProductDefinitionShape(new IfcShapeRepresentation(db.Factory.SubContext(IfcGeometricRepresentationSubContext.SubContextIdentifier.Axis), "Axis", "Curve3D", line));
			host.AddElement(this);
		}
	}
	[Step("PredefinedType@4")]
	public class IfcBeam : IfcLinearElement
	{
		public IfcBeamTypeEnum? PredefinedType;
		internal IfcBeam() { }
		public IfcBeam(IfcSpatialElement host, Line axis, Vector3d yAxis) : base(host, axis, yAxis) { }
	}
	[Step("PredefinedType@4")]
	public class IfcColumn : IfcLinearElement
	{
		public IfcColumnTypeEnum? PredefinedType;
		internal IfcColumn() { }
		public IfcColumn(IfcSpatialElement host, Line axis, Vector3d yAxis) : base(host, axis, yAxis) { }
	}
	public enum IfcBeamTypeEnum { BEAM, JOIST, HOLLOWCORE, LINTEL, SPANDREL, T_BEAM, USERDEFINED, NOTDEFINED }
	public enum IfcColumnTypeEnum { COLUMN, PILASTER, USERDEFINED, NOTDEFINED }

	[Step("ApplicableOccurrence,HasPropertySets")]
	public abstract class IfcTypeObject : IfcObjectDefinition
	{
		public string ApplicableOccurrence;
		public List<BaseClassIfc> HasPropertySets = new List<BaseClassIfc>();
		internal IfcRelDefinesByType ObjectTypeOf;
		protected IfcTypeObject() { }
		protected IfcTypeObject(DatabaseIfc db, string name) : base(db) { Name = name; }
		public void AddOccurrence(IfcObject o) { (ObjectTypeOf ?? new IfcRelDefinesByType(this)).RelatedObjects.Add(o); ObjectTypeOf.Relink(); }
	}
	[Step("RepresentationMaps,Tag")]
	public abstract class IfcTypeProduct : IfcTypeObject
	{
		public List<BaseClassIfc> RepresentationMaps = new List<BaseClassIfc>();
		public string Tag;
		protected IfcTypeProduct() { }
		protected IfcTypeProduct(DatabaseIfc db, string name) : base(db, name) { }
	}
	[Step("ElementType")]
	public abstract class IfcElementType : IfcTypeProduct
	{
		public string ElementType;
		protected IfcElementType() { }
		protected IfcElementType(DatabaseIfc db, string name) : base(db, name) { }
	}
	[Step] public abstract class IfcBuildingElementType : IfcElementType { protected IfcBuildingElementType() { } protected IfcBuildingElementType(DatabaseIfc db, string name) : base(db, name) { } }
	[Step("PredefinedType")]
	public class IfcSlabType : IfcBuildingElementType
	{
		public IfcSlabTypeEnum PredefinedType = IfcSlabTypeEnum.NOTDEFINED;
		internal IfcSlabType() { }
		public IfcSlabType(string name, IfcMaterialLayerSet layerSet, IfcSlabTypeEnum type) : base(layerSet.mDays, name) { PredefinedType = type; Associate(layerSet); }
		public IfcMaterialLayerSet getLayerSet() { var m = AssociatedMaterial(); return m as IfcMaterialLayerSet ?? (m as IfcMaterialLayerSetUsage)?.ForLayerSet; }
	}

	public enum IfcElementCompositionEnum { COMPLEX, ELEMENT, PARTIAL }
	[Step("LongName")]
	public abstract class IfcSpatialElement : IfcProduct
	{
		public string LongName;
		public List<IfcRelContainedInSpatialStructure> ContainsElements = new List<IfcRelContainedInSpatialStructure>();
		protected IfcSpatialElement() { }
		protected IfcSpatialElement(DatabaseIfc db) : base(db) { }
		/// <summary>Places an element in this spatial element.</summary>
		public void AddElement(IfcProduct element) { (ContainsElements.FirstOrDefault() ?? new IfcRelContainedInSpatialStructure(this)).RelatedElements.Add(element); }
	}
	[Step("CompositionType")]
	public abstract class IfcSpatialStructureElement : IfcSpatialElement
	{
		public IfcElementCompositionEnum? CompositionType = IfcElementCompositionEnum.ELEMENT;
		protected IfcSpatialStructureElement() { }
		protected IfcSpatialStructureElement(DatabaseIfc db) : base(db) { }
	}
	[Step("RefLatitude,RefLongitude,RefElevation,LandTitleNumber,SiteAddress")]
	public class IfcSite : IfcSpatialStructureElement
	{
		public double[] RefLatitude, RefLongitude;
		public double RefElevation = double.NaN;
		public string LandTitleNumber;
		public BaseClassIfc SiteAddress;
		internal IfcSite() { }
		public IfcSite(DatabaseIfc db, string name) : base(db) { Name = name; ObjectPlacement = new IfcLocalPlacement(null, db.Factory.XYPlanePlacement); }
	}
	[Step("ElevationOfRefHeight,ElevationOfTerrain,BuildingAddress")]
	public class IfcBuilding : IfcSpatialStructureElement
	{
		public double ElevationOfRefHeight = double.NaN, ElevationOfTerrain = double.NaN;
		public BaseClassIfc BuildingAddress;
		internal IfcBuilding() { }
		/// <summary>A building placed at the world origin.</summary>
		public IfcBuilding(DatabaseIfc db, string name) : base(db) { Name = name; ObjectPlacement = new IfcLocalPlacement(null, db.Factory.XYPlanePlacement); }
	}
	[Step("Elevation")]
	public class IfcBuildingStorey : IfcSpatialStructureElement
	{
		public double Elevation = double.NaN;
		internal IfcBuildingStorey() { }
		public IfcBuildingStorey(IfcSpatialElement host, string name, IfcObjectPlacement placement, IfcProductDefinitionShape representation) : base(host.mDays)
		{
			Name = name; ObjectPlacement = placement; Representation = representation; host.AddAggregated(this);
		}
		/// <summary>A storey placed at the elevation above its host.</summary>
		public IfcBuildingStorey(IfcSpatialElement host, string name, double elevation)
			: this(host, name, new IfcLocalPlacement(host.ObjectPlacement, new IfcAxis2Placement3D(new IfcCartesianPoint(host.mDays, 0, 0, elevation))), null) { Elevation = elevation; }
		public Plane mPlacementPlane { get { return ObjectPlacement == null ? Plane.WorldXY : ObjectPlacement.PlacementPlane; } }
	}
	[Step("LongName,Phase,RepresentationContexts,UnitsInContext")]
	public class IfcProject : IfcObject
	{
		public string LongName, Phase;
		public List<IfcRepresentationContext> RepresentationContexts = new List<IfcRepresentationContext>();
		public IfcUnitAssignment UnitsInContext;
		internal IfcProject() { }
		/// <summary>A project over the element (aggregated into it), in the given length unit.</summary>
		public IfcProject(IfcSpatialElement element, string name, IfcUnitAssignment.Length length) : base(element.mDays)
		{
			Name = name;
			RepresentationContexts.Add(mDays.Factory.GeometricRepresentationContext);
			UnitsInContext = new IfcUnitAssignment(mDays, length);
			AddAggregated(element);
		}
	}
	public enum IfcUnitEnum { LENGTHUNIT, AREAUNIT, VOLUMEUNIT, PLANEANGLEUNIT, FORCEUNIT, PRESSUREUNIT, MASSUNIT, TIMEUNIT, THERMODYNAMICTEMPERATUREUNIT, USERDEFINED }
	public enum IfcSIPrefix { EXA, PETA, TERA, GIGA, MEGA, KILO, HECTO, DECA, DECI, CENTI, MILLI, MICRO, NANO, PICO, FEMTO, ATTO }
	public enum IfcSIUnitName { METRE, SQUARE_METRE, CUBIC_METRE, RADIAN, NEWTON, PASCAL, GRAM, SECOND, DEGREE_CELSIUS, KELVIN }
	[Step("Units")]
	public class IfcUnitAssignment : BaseClassIfc
	{
		public enum Length { Millimetre, Centimetre, Metre }
		public List<BaseClassIfc> Units = new List<BaseClassIfc>();
		internal IfcUnitAssignment() { }
		/// <summary>Length, area and volume units; the database's ScaleSI follows the length unit.</summary>
		public IfcUnitAssignment(DatabaseIfc db, Length length) : base(db)
		{
			IfcSIPrefix? p = length == Length.Millimetre ? IfcSIPrefix.MILLI : length == Length.Centimetre ? IfcSIPrefix.CENTI : (IfcSIPrefix?)null;
			db.ScaleSI = length == Length.Millimetre ? 0.001 : length == Length.Centimetre ? 0.01 : 1;
			Units.Add(new IfcSIUnit(db, IfcUnitEnum.LENGTHUNIT, p, IfcSIUnitName.METRE));
			Units.Add(new IfcSIUnit(db, IfcUnitEnum.AREAUNIT, null, IfcSIUnitName.SQUARE_METRE));
			Units.Add(new IfcSIUnit(db, IfcUnitEnum.VOLUMEUNIT, null, IfcSIUnitName.CUBIC_METRE));
		}
		/// <summary>Adds force (newton) and pressure (pascal) units when missing.</summary>
		public void EnsureStructuralUnits()
		{
			foreach (var u in new[] { IfcUnitEnum.FORCEUNIT, IfcUnitEnum.PRESSUREUNIT })
				if (!Units.Any(x => x is IfcNamedUnit n && n.UnitType == u)) Units.Add(new IfcSIUnit(mDays, u, null, u == IfcUnitEnum.FORCEUNIT ? IfcSIUnitName.NEWTON : IfcSIUnitName.PASCAL));
		}
		/// <summary>Plane angles in radians.</summary>
		public void setAngleRadians()
		{
			Units.RemoveAll(u => u is IfcNamedUnit n && n.UnitType == IfcUnitEnum.PLANEANGLEUNIT);
			Units.Add(new IfcSIUnit(mDays, IfcUnitEnum.PLANEANGLEUNIT, null, IfcSIUnitName.RADIAN));
		}
	}
	[Step("*,UnitType")]
	public abstract class IfcNamedUnit : BaseClassIfc
	{
		public IfcUnitEnum UnitType;
		protected IfcNamedUnit() { }
		protected IfcNamedUnit(DatabaseIfc db, IfcUnitEnum type) : base(db) { UnitType = type; }
	}
	[Step("Prefix,Name")]
	public class IfcSIUnit : IfcNamedUnit
	{
		public IfcSIPrefix? Prefix;
		public IfcSIUnitName Name;
		internal IfcSIUnit() { }
		public IfcSIUnit(DatabaseIfc db, IfcUnitEnum type, IfcSIPrefix? prefix, IfcSIUnitName name) : base(db, type) { Prefix = prefix; Name = name; }
	}

	public enum IfcGridTypeEnum { RECTANGULAR, RADIAL, TRIANGULAR, IRREGULAR, USERDEFINED, NOTDEFINED }
	[Step("UAxes,VAxes,WAxes,PredefinedType@4")]
	public class IfcGrid : IfcProduct
	{
		public List<IfcGridAxis> UAxes = new List<IfcGridAxis>(), VAxes = new List<IfcGridAxis>(), WAxes = new List<IfcGridAxis>();
		public IfcGridTypeEnum? PredefinedType;
		internal IfcGrid() { }
		/// <summary>A grid placed with its host and contained in it.</summary>
		public IfcGrid(IfcSpatialElement host, List<IfcGridAxis> u, List<IfcGridAxis> v, List<IfcGridAxis> w, List<int> ids) : base(host.mDays)
		{
			ObjectPlacement = new IfcLocalPlacement(host.ObjectPlacement, mDays.Factory.XYPlanePlacement);
			if (u != null) UAxes.AddRange(u);
			if (v != null) VAxes.AddRange(v);
			if (w != null) WAxes.AddRange(w);
			host.AddElement(this);
			ids?.Add(mStepId);
		}
	}
	[Step("AxisTag,AxisCurve,SameSense")]
	public class IfcGridAxis : BaseClassIfc
	{
		public string AxisTag;
		public IfcCurve AxisCurve;
		public bool SameSense = true;
		internal IfcGridAxis() { }
		public IfcGridAxis(DatabaseIfc db, string tag, IfcCurve curve, bool sameSense = true) : base(db) { AxisTag = tag; AxisCurve = curve; SameSense = sameSense; }
	}

	[Step]
	public class IfcGroup : IfcObject
	{
		public List<IfcRelAssignsToGroup> IsGroupedBy = new List<IfcRelAssignsToGroup>();
		internal IfcGroup() { }
		public IfcGroup(DatabaseIfc db, string name) : base(db) { Name = name; }
		/// <summary>Assigns an object to this group.</summary>
		public void AddRelated(IfcObjectDefinition o)
		{
			var r = IsGroupedBy.FirstOrDefault() ?? new IfcRelAssignsToGroup(this);
			if (o != null && !r.RelatedObjects.Contains(o)) { r.RelatedObjects.Add(o); r.Relink(); }
		}
	}
	[Step] public class IfcSystem : IfcGroup { internal IfcSystem() { } public IfcSystem(DatabaseIfc db, string name) : base(db, name) { } }

	[Step] public abstract class IfcRelationship : IfcRoot { protected IfcRelationship() { } protected IfcRelationship(DatabaseIfc db) : base(db) { } }
	public enum IfcObjectTypeEnum { PRODUCT, PROCESS, CONTROL, RESOURCE, ACTOR, GROUP, PROJECT, NOTDEFINED }
	[Step("RelatedObjects,RelatedObjectsType")]
	public abstract class IfcRelAssigns : IfcRelationship
	{
		public List<IfcObjectDefinition> RelatedObjects = new List<IfcObjectDefinition>();
		public IfcObjectTypeEnum? RelatedObjectsType;
		protected IfcRelAssigns() { }
		protected IfcRelAssigns(DatabaseIfc db) : base(db) { }
		internal override void Relink() { foreach (var o in RelatedObjects) if (!o.HasAssignments.Contains(this)) o.HasAssignments.Add(this); }
	}
	[Step("RelatingGroup")]
	public class IfcRelAssignsToGroup : IfcRelAssigns
	{
		public IfcGroup RelatingGroup;
		internal IfcRelAssignsToGroup() { }
		public IfcRelAssignsToGroup(IfcGroup group) : base(group.mDays) { RelatingGroup = group; Relink(); }
		internal override void Relink() { base.Relink(); if (!RelatingGroup.IsGroupedBy.Contains(this)) RelatingGroup.IsGroupedBy.Add(this); }
	}
	[Step("RelatingProduct")]
	public class IfcRelAssignsToProduct : IfcRelAssigns
	{
		public IfcProduct RelatingProduct;
		internal IfcRelAssignsToProduct() { }
		public IfcRelAssignsToProduct(IfcProduct product) : base(product.mDays) { RelatingProduct = product; Relink(); }
		internal override void Relink() { base.Relink(); if (!RelatingProduct.ReferencedBy.Contains(this)) RelatingProduct.ReferencedBy.Add(this); }
	}
	[Step("RelatedObjects")]
	public abstract class IfcRelAssociates : IfcRelationship
	{
		public List<IfcObjectDefinition> RelatedObjects = new List<IfcObjectDefinition>();
		protected IfcRelAssociates() { }
		protected IfcRelAssociates(DatabaseIfc db) : base(db) { }
		internal override void Relink() { foreach (var o in RelatedObjects) if (!o.HasAssociations.Contains(this)) o.HasAssociations.Add(this); }
	}
	[Step("RelatingMaterial")]
	public class IfcRelAssociatesMaterial : IfcRelAssociates
	{
		public IfcMaterialSelect RelatingMaterial;
		internal IfcRelAssociatesMaterial() { }
		public IfcRelAssociatesMaterial(IfcMaterialSelect material, IfcObjectDefinition related) : base(((BaseClassIfc)material).mDays) { RelatingMaterial = material; RelatedObjects.Add(related); Relink(); }
	}
	[Step] public abstract class IfcRelDecomposes : IfcRelationship { protected IfcRelDecomposes() { } protected IfcRelDecomposes(DatabaseIfc db) : base(db) { } }
	[Step("RelatingObject,RelatedObjects")]
	public class IfcRelAggregates : IfcRelDecomposes
	{
		public IfcObjectDefinition RelatingObject;
		public List<IfcObjectDefinition> RelatedObjects = new List<IfcObjectDefinition>();
		internal IfcRelAggregates() { }
		public IfcRelAggregates(IfcObjectDefinition relating) : base(relating.mDays) { RelatingObject = relating; Relink(); }
		/// <summary>
		/// Only the whole's IsDecomposedBy list is kept up to date. In the IFC schema, each related
		/// part also has a Decomposes inverse, which this stub does not record.
		/// </summary>
		internal override void Relink() { if (!RelatingObject.IsDecomposedBy.Contains(this)) RelatingObject.IsDecomposedBy.Add(this); }
	}
	[Step] public abstract class IfcRelDefines : IfcRelationship { protected IfcRelDefines() { } protected IfcRelDefines(DatabaseIfc db) : base(db) { } }
	[Step("RelatedObjects,RelatingType")]
	public class IfcRelDefinesByType : IfcRelDefines
	{
		public List<IfcObject> RelatedObjects = new List<IfcObject>();
		public IfcTypeObject RelatingType;
		internal IfcRelDefinesByType() { }
		public IfcRelDefinesByType(IfcTypeObject type) : base(type.mDays) { RelatingType = type; Relink(); }
		/// <summary>
		/// Only IfcElement occurrences get IsTypedBy set here. The IFC4 schema gives the IsTypedBy
		/// inverse to every IfcObject.
		/// </summary>
		internal override void Relink() { RelatingType.ObjectTypeOf = this; foreach (var e in RelatedObjects.OfType<IfcElement>()) e.IsTypedBy = this; }
	}
	[Step] public abstract class IfcRelConnects : IfcRelationship { protected IfcRelConnects() { } protected IfcRelConnects(DatabaseIfc db) : base(db) { } }
	[Step("RelatedElements,RelatingStructure")]
	public class IfcRelContainedInSpatialStructure : IfcRelConnects
	{
		public List<IfcProduct> RelatedElements = new List<IfcProduct>();
		public IfcSpatialElement RelatingStructure;
		internal IfcRelContainedInSpatialStructure() { }
		public IfcRelContainedInSpatialStructure(IfcSpatialElement host) : base(host.mDays) { RelatingStructure = host; Relink(); }
		/// <summary>
		/// Only the spatial element's ContainsElements list is linked. In the IFC schema, a
		/// contained element also has a ContainedInStructure inverse, which this stub does not
		/// record.
		/// </summary>
		internal override void Relink() { if (!RelatingStructure.ContainsElements.Contains(this)) RelatingStructure.ContainsElements.Add(this); }
	}
	[Step("RelatingSystem,RelatedBuildings")]
	public class IfcRelServicesBuildings : IfcRelConnects
	{
		public IfcSystem RelatingSystem;
		public List<IfcSpatialElement> RelatedBuildings = new List<IfcSpatialElement>();
		internal IfcRelServicesBuildings() { }
		/// <summary>
		/// Neither the system nor the building gets an inverse link back to this relationship in
		/// this stub, whereas the IFC schema defines inverses on both sides.
		/// </summary>
		public IfcRelServicesBuildings(IfcSystem system, IfcSpatialElement building) : base(system.mDays) { RelatingSystem = system; RelatedBuildings.Add(building); }
	}
}
