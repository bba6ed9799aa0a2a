// Stands in for part of the maker's older IFC/STEP library (namespace ZenviNia.IFC): placements,
// representations, topology, curves, extrusions, materials with their mechanical properties,
// material profiles, and the profile definitions under the in-house IfcProfileDef.
using System;
using System.Collections.Generic;
using System.Linq;
using Rhino.Geometry;
using ZenviNia.Ifc;
using ZenviNia.STEP;
using static ZenviNia.Ifc.IfcIShapeProfileDef;

namespace ZenviNia.IFC
{
	[Step] public abstract class IfcRepresentationItem : STPEntity { protected IfcRepresentationItem() { } protected IfcRepresentationItem(STPModelData m, List<int> genData) : base(m, genData) { } }
	[Step]
	public abstract class IfcGeometricRepresentationItem : IfcRepresentationItem
	{
		protected IfcGeometricRepresentationItem() { }
		protected IfcGeometricRepresentationItem(STPModelData m, List<int> genData) : base(m, genData) { }
		public enum IFCRepMapExport { Geometry, Block, Both }
		/// <summary>Would add the items to the Rhino document; the stand-in draws nothing and returns false.</summary>
		internal static bool extractIFCRepresentationItemsEx(List<IfcRepresentationItem> items, string layer, string tag, IFCRepMapExport mode) { return false; }
	}
	[Step] public abstract class IfcTopologicalRepresentationItem : IfcRepresentationItem { protected IfcTopologicalRepresentationItem() { } protected IfcTopologicalRepresentationItem(STPModelData m, List<int> genData) : base(m, genData) { } }
	[Step] public abstract class IfcVertex : IfcTopologicalRepresentationItem { protected IfcVertex() { } protected IfcVertex(STPModelData m, List<int> genData) : base(m, genData) { } }
	[Step("VertexGeometry")]
	public class IfcVertexPoint : IfcVertex, IfcPointOrVertexPoint
	{
		public IfcCartesianPoint VertexGeometry;
		internal IfcVertexPoint() { }
		public IfcVertexPoint(STPModelData m, Point3d p, List<int> genData) : base(m, genData) { VertexGeometry = new IfcCartesianPoint(m, p, genData); }
	}
	[Step("EdgeStart,EdgeEnd")]
	public class IfcEdge : IfcTopologicalRepresentationItem
	{
		public IfcVertex EdgeStart, EdgeEnd;
		internal IfcEdge() { }
		public IfcEdge(IfcVertex start, IfcVertex end) : this(start, end, null) { }
		public IfcEdge(IfcVertex start, IfcVertex end, List<int> genData) : base(start.mModel, genData) { EdgeStart = start; EdgeEnd = end; }
		internal Line geometry() { return new Line(((IfcVertexPoint)EdgeStart).VertexGeometry.Location, ((IfcVertexPoint)EdgeEnd).VertexGeometry.Location); }
	}
	[Step("Bounds")]
	public class IfcFace : IfcTopologicalRepresentationItem
	{
		public List<Ifc.IfcFaceBound> Bounds = new List<Ifc.IfcFaceBound>();
		internal IfcFace() { }
		/// <summary>A face bounded by a loop through the vertices' points.</summary>
		public IfcFace(List<IfcVertexPoint> vertices, List<int> genData) : base(vertices[0].mModel, genData)
		{
			Bounds.Add(new Ifc.IfcFaceOuterBound(new Ifc.IfcPolyLoop(vertices.Select(v => (Ifc.IfcCartesianPoint)v.VertexGeometry)), true));
		}
	}
	public class IfcCartesianPoint : Ifc.IfcCartesianPoint, IfcPointOrVertexPoint
	{
		internal IfcCartesianPoint() { }
		public IfcCartesianPoint(STPModelData m, Point2d p, List<int> genData) : base(m, p.X, p.Y) { genData?.Add(mStepId); }
		public IfcCartesianPoint(STPModelData m, Point3d p, List<int> genData) : base(m, p) { genData?.Add(mStepId); }
	}
	public class IfcDirection : Ifc.IfcDirection
	{
		internal IfcDirection() { }
		public IfcDirection(STPModelData m, Vector3d v) : base(m, v) { }
		public static IfcDirection Create(STPModelData m, Vector3d v, List<int> genData) { var d = new IfcDirection(m, v); genData?.Add(d.mStepId); return d; }
	}
	public class IfcAxis2Placement2D : Ifc.IfcAxis2Placement2D
	{
		internal IfcAxis2Placement2D() { }
		public IfcAxis2Placement2D(STPModelData m, Point2d p, List<int> genData) : base(new IfcCartesianPoint(m, p, genData)) { genData?.Add(mStepId); }
	}
	public class IfcAxis2Placement3D : Ifc.IfcAxis2Placement3D
	{
		internal IfcAxis2Placement3D() { }
		public IfcAxis2Placement3D(STPModelData m, Plane p, List<int> genData) : base(m, p) { genData?.Add(mStepId); }
	}
	[Step]
	public abstract class IfcObjectPlacement : STPEntity
	{
		protected IfcObjectPlacement() { }
		protected IfcObjectPlacement(STPModelData m, List<int> genData) : base(m, genData) { }
		public abstract Plane PlacementPlane { get; }
		/// <summary>From the placement's local coordinates to world coordinates.</summary>
		public Transform Transform { get { return Transform.ChangeBasis(PlacementPlane, Plane.WorldXY); } }
	}
	[Step("PlacementRelTo,RelativePlacement")]
	public class IfcLocalPlacement : IfcObjectPlacement
	{
		public IfcObjectPlacement PlacementRelTo;
		public Ifc.IfcAxis2Placement3D RelativePlacement;
		internal IfcLocalPlacement() { }
		/// <summary>The plane relative to relativeTo, or else to the container's placement.</summary>
		public IfcLocalPlacement(STPModelData m, IfcProduct container, IfcObjectPlacement relativeTo, Plane plane, List<int> genData) : base(m, genData)
		{
			PlacementRelTo = relativeTo ?? container?.ObjectPlacement; RelativePlacement = new IfcAxis2Placement3D(m, plane, genData);
		}
		/// <summary>Places the product at the plane (in world coordinates).</summary>
		public IfcLocalPlacement(STPModelData m, Plane plane, IfcProduct product, List<int> genData) : this(m, null, null, plane, genData) { if (product != null) product.ObjectPlacement = this; }
		public override Plane PlacementPlane { get { return Ifc.IfcLocalPlacement.Place(RelativePlacement.Plane, PlacementRelTo?.PlacementPlane); } }
	}
	[Step("ContextOfItems,RepresentationIdentifier,RepresentationType,Items")]
	public abstract class IfcRepresentation : STPEntity
	{
		public Ifc.IfcRepresentationContext ContextOfItems;
		public string RepresentationIdentifier, RepresentationType;
		public List<IfcRepresentationItem> Items = new List<IfcRepresentationItem>();
		public List<IfcRepresentationItem> ItemsOfType { get { return Items; } }
		protected IfcRepresentation() { }
		protected IfcRepresentation(IfcRepresentationItem item, IfcGeometricRepresentationSubContext.SubContextIdentifier context, string identifier, string type, List<int> genData) : base(item.mModel, genData)
		{
			ContextOfItems = mModel.Factory.SubContext(context); RepresentationIdentifier = identifier; RepresentationType = type; Items.Add(item);
		}
	}
	[Step] public abstract class IfcShapeModel : IfcRepresentation { protected IfcShapeModel() { } protected IfcShapeModel(IfcRepresentationItem item, IfcGeometricRepresentationSubContext.SubContextIdentifier c, string id, string type, List<int> genData) : base(item, c, id, type, genData) { } }
	[Step]
	public class IfcShapeRepresentation : IfcShapeModel
	{
		internal IfcShapeRepresentation() { }
		/// <summary>A curve is an Axis representation, a solid a Body one.</summary>
		public IfcShapeRepresentation(IfcRepresentationItem item, List<int> genData)
			: base(item, item is IfcCurve ? IfcGeometricRepresentationSubContext.SubContextIdentifier.Axis : IfcGeometricRepresentationSubContext.SubContextIdentifier.Body,
				  item is IfcCurve ? "Axis" : "Body", item is IfcCurve ? "Curve3D" : item is IfcExtrudedAreaSolid ? "SweptSolid" : item is IfcMappedItem ? "MappedRepresentation" : "GeometricSet", genData) { }
	}
	[Step]
	public class IfcTopologyRepresentation : IfcShapeModel
	{
		internal IfcTopologyRepresentation() { }
		public IfcTopologyRepresentation(IfcRepresentationItem item, string identifier, List<int> genData)
			: base(item, IfcGeometricRepresentationSubContext.SubContextIdentifier.Reference, identifier, item is IfcVertex ? "Vertex" : item is IfcEdge ? "Edge" : "Face", genData) { }
	}
	[Step("mName,Description,Representations")]
	public abstract class IfcProductRepresentation : STPEntity
	{
		public string Description;
		public List<IfcRepresentation> Representations = new List<IfcRepresentation>();
		protected IfcProductRepresentation() { }
		protected IfcProductRepresentation(IfcRepresentation rep, List<int> genData) : base(rep.mModel, genData) { Representations.Add(rep); }
	}
	[Step]
	public class IfcProductDefinitionShape : IfcProductRepresentation
	{
		internal IfcProductDefinitionShape() { }
		public IfcProductDefinitionShape(string name, string description, IfcRepresentation rep, IfcRepresentation rep2, List<int> genData) : base(rep, genData)
		{
			mName = string.IsNullOrEmpty(name) ? null : name; Description = string.IsNullOrEmpty(description) ? null : description;
			if (rep2 != null) Representations.Add(rep2);
		}
	}
	[Step("MappingOrigin,MappedRepresentation")]
	public class IfcRepresentationMap : STPEntity { public Ifc.IfcAxis2Placement3D MappingOrigin; public IfcRepresentation MappedRepresentation; internal IfcRepresentationMap() { } }
	[Step("MappingSource,MappingTarget")]
	public class IfcMappedItem : IfcRepresentationItem
	{
		public IfcRepresentationMap MappingSource; public STPEntity MappingTarget;
		internal IfcMappedItem() { }
		public IfcMappedItem(IfcRepresentationMap source, List<int> genData) : base(source.mModel, genData) { MappingSource = source; }
	}

	[Step]
	public abstract class IfcCurve : IfcGeometricRepresentationItem
	{
		protected IfcCurve() { }
		protected IfcCurve(STPModelData m, List<int> genData) : base(m, genData) { }
		public static IfcCurve Convert(STPModelData m, Curve curve, List<int> genData) { return IfcBoundedCurve.FromCurve(m, curve, genData); }
		/// <summary>The curve as Rhino geometry.</summary>
		internal virtual Curve getCurve() { return null; }
	}
	[Step]
	public abstract class IfcBoundedCurve : IfcCurve
	{
		protected IfcBoundedCurve() { }
		protected IfcBoundedCurve(STPModelData m, List<int> genData) : base(m, genData) { }
		public static IfcBoundedCurve FromCurve(STPModelData m, Curve curve, List<int> genData) { return FromCurve(m, curve, false, IfcSettings.Tolerance, genData); }
		/// <summary>A polyline through the curve's vertices (or 64 points along a curved curve);
		/// a curve in the XY plane gives 2D points.</summary>
		public static IfcBoundedCurve FromCurve(STPModelData m, Curve curve, bool twoD, double tolerance, List<int> genData)
		{
			if (curve == null) return null;
			if (!curve.TryGetPolyline(out Polyline pl)) { var d = curve.Domain; pl = new Polyline(Enumerable.Range(0, 65).Select(i => curve.PointAt(d.T0 + (d.T1 - d.T0) * i / 64))); }
			bool flat = pl.All(p => Math.Abs(p.Z) <= tolerance);
			return new IfcPolyline(pl.Select(p => flat ? new IfcCartesianPoint(m, new Point2d(p.X, p.Y), genData) : new IfcCartesianPoint(m, p, genData)).ToList(), genData);
		}
	}
	[Step("Points")]
	public class IfcPolyline : IfcBoundedCurve
	{
		public List<IfcCartesianPoint> Points = new List<IfcCartesianPoint>();
		internal IfcPolyline() { }
		public IfcPolyline(List<IfcCartesianPoint> points, List<int> genData) : base((STPModelData)points[0].Database, genData) { Points.AddRange(points); }
		internal override Curve getCurve() { return new PolylineCurve(Points.Select(p => p.Location)); }
	}
	[Step("SweptArea,Position,ExtrudedDirection,Depth")]
	public class IfcExtrudedAreaSolid : IfcGeometricRepresentationItem
	{
		public IfcProfileDef SweptArea; public Ifc.IfcAxis2Placement3D Position; public Ifc.IfcDirection ExtrudedDirection; public double Depth;
		internal IfcExtrudedAreaSolid() { }
		public IfcExtrudedAreaSolid(STPModelData m, IfcProfileDef profile, Ifc.IfcDirection direction, double depth, List<int> genData) : base(m, genData)
		{
			SweptArea = profile; Position = new IfcAxis2Placement3D(m, Plane.WorldXY, genData); ExtrudedDirection = direction; Depth = depth;
		}
		/// <summary>The closed planar curves swept along the direction, capped (both ways from the
		/// curves when bothSides).</summary>
		internal static Brep Extrude(Curve[] curves, Vector3d direction, bool bothSides, double tolerance)
		{
			var breps = new List<Brep>();
			foreach (var c in curves)
			{
				var cv = c.DuplicateCurve();
				if (bothSides) cv.Transform(Transform.Translation(-direction));
				var s = Surface.CreateExtrusion(cv, bothSides ? 2 * direction : direction);
				var b = s?.ToBrep()?.CapPlanarHoles(tolerance);
				if (b != null) breps.Add(b);
			}
			return breps.Count == 0 ? null : breps.Count == 1 ? breps[0] : Brep.MergeBreps(breps, tolerance);
		}
	}

	[Step("mName,Description@4,Category@4")]
	public class IfcMaterial : STPEntity, IfcMaterialSelect
	{
		public string Description, Category;
		public IfcMaterial Material { get { return this; } }
		internal IfcMaterial() { }
		public IfcMaterial(STPModelData m, string name, string description, string category, List<int> genData) : base(m, genData)
		{
			mName = name; Description = string.IsNullOrEmpty(description) ? null : description; Category = string.IsNullOrEmpty(category) ? null : category;
		}
		/// <summary>Young's modulus, shear modulus, Poisson's ratio, thermal expansion and density:
		/// IFC4 property sets Pset_MaterialMechanical and Pset_MaterialCommon, IFC2x3 mechanical and
		/// general material properties.</summary>
		public void SetMechanical(int type, double youngModulus, double shearModulus, double poissonRatio, double thermalExpansion, double density, List<int> genData)
		{
			var m = mModel;
			if (m.schema == Schema.IFC2x3)
			{
				new IfcMechanicalMaterialProperties(this, genData) { YoungModulus = youngModulus, ShearModulus = shearModulus, PoissonRatio = poissonRatio, ThermalExpansionCoefficient = thermalExpansion };
				new IfcGeneralMaterialProperties(this, genData) { MassDensity = density };
				return;
			}
			Func<string, string, double, IfcPropertySingleValue> v = (n, t, x) => new IfcPropertySingleValue(m, n, new StepTyped(t, x), genData);
			new IfcMaterialProperties(this, "Pset_MaterialMechanical", new List<IfcPropertySingleValue> { v("YoungModulus", "IFCMODULUSOFELASTICITYMEASURE", youngModulus),
				v("ShearModulus", "IFCMODULUSOFELASTICITYMEASURE", shearModulus), v("PoissonRatio", "IFCPOSITIVERATIOMEASURE", poissonRatio), v("ThermalExpansionCoefficient", "IFCTHERMALEXPANSIONCOEFFICIENTMEASURE", thermalExpansion) }, genData);
			new IfcMaterialProperties(this, "Pset_MaterialCommon", new List<IfcPropertySingleValue> { v("MassDensity", "IFCMASSDENSITYMEASURE", density) }, genData);
		}
	}
	[Step("mName,Description,NominalValue,$")]
	public class IfcPropertySingleValue : STPEntity
	{
		public string Description; public object NominalValue;
		internal IfcPropertySingleValue() { }
		public IfcPropertySingleValue(STPModelData m, string name, object value, List<int> genData) : base(m, genData) { mName = name; NominalValue = value; }
	}
	[Step("mName,$,Properties,Material")]
	public class IfcMaterialProperties : STPEntity
	{
		public List<IfcPropertySingleValue> Properties = new List<IfcPropertySingleValue>(); public IfcMaterial Material;
		internal IfcMaterialProperties() { }
		public IfcMaterialProperties(IfcMaterial material, string name, List<IfcPropertySingleValue> properties, List<int> genData) : base(material.mModel, genData) { Material = material; mName = name; Properties = properties; }
	}
	[Step("Material,$,YoungModulus,ShearModulus,PoissonRatio,ThermalExpansionCoefficient")]
	public class IfcMechanicalMaterialProperties : STPEntity
	{
		public IfcMaterial Material; public double YoungModulus = double.NaN, ShearModulus = double.NaN, PoissonRatio = double.NaN, ThermalExpansionCoefficient = double.NaN;
		internal IfcMechanicalMaterialProperties() { }
		public IfcMechanicalMaterialProperties(IfcMaterial material, List<int> genData) : base(material.mModel, genData) { Material = material; }
	}
	[Step("Material,$,$,MassDensity")]
	public class IfcGeneralMaterialProperties : STPEntity
	{
		public IfcMaterial Material; public double MassDensity = double.NaN;
		internal IfcGeneralMaterialProperties() { }
		public IfcGeneralMaterialProperties(IfcMaterial material, List<int> genData) : base(material.mModel, genData) { Material = material; }
	}
	[Step("mName,Description,mMaterial,Profile,Priority,Category")]
	public class IfcMaterialProfile : STPEntity, IfcMaterialSelect
	{
		public string Description, Category;
		internal IfcMaterial mMaterial;
		public IfcMaterial Material { get { return mMaterial; } }
		public IfcProfileDef Profile;
		public double Priority = double.NaN;
		internal IfcMaterialProfile() { }
		public IfcMaterialProfile(STPModelData m, string name, IfcMaterial material, IfcProfileDef profile, double priority, string category, List<int> genData) : base(m, genData)
		{
			mName = name; mMaterial = material; Profile = profile; if (priority > 0) Priority = priority; Category = string.IsNullOrEmpty(category) ? null : category;
		}
	}
	[Step("mName,Description,MaterialProfiles,$")]
	public class IfcMaterialProfileSet : STPEntity, IfcMaterialSelect
	{
		public string Description;
		public List<IfcMaterialProfile> MaterialProfiles = new List<IfcMaterialProfile>();
		/// <summary>The profiles at the far end of a tapered member (not written).</summary>
		internal IfcMaterialProfileSet mTaperEnd;
		internal IfcMaterialProfileSet() { }
		public IfcMaterialProfileSet(string name, IfcMaterialProfile profile, List<int> genData) : this(name, new List<IfcMaterialProfile> { profile }, genData) { }
		public IfcMaterialProfileSet(string name, List<IfcMaterialProfile> profiles, List<int> genData) : base(profiles[0].mModel, genData) { mName = name; MaterialProfiles.AddRange(profiles); }
		public IfcMaterialProfile GetMaterialProfile() { return MaterialProfiles.FirstOrDefault(); }
		public IfcMaterial Material { get { return GetMaterialProfile()?.Material; } }
	}
	[Step("ForProfileSet,CardinalPoint,$")]
	public class IfcMaterialProfileSetUsage : STPEntity, IfcMaterialSelect
	{
		public IfcMaterialProfileSet ForProfileSet; public int? CardinalPoint;
		internal IfcMaterialProfileSetUsage() { }
		public IfcMaterialProfileSetUsage(IfcMaterialProfileSet set, IfcCardinalPointReference point, List<int> genData) : base(set.mModel, genData)
		{
			ForProfileSet = set; if (point != IfcCardinalPointReference.DEFAULT) CardinalPoint = (int)point;
		}
		public IfcMaterial Material { get { return ForProfileSet.Material; } }
	}

	/// <summary>IFC2x3 general profile properties (IFC4: IfcProfileProperties).</summary>
	[Step("mName,$@4,$@4,ProfileDefinition,$@3,$@3,$@3,$@3,$@3")]
	public class IfcProfileProperties : STPEntity
	{
		public IfcProfileDef ProfileDefinition;
		internal IfcProfileProperties() { }
		protected IfcProfileProperties(string name, IfcProfileDef profile, List<int> genData) : base(profile.mModel, genData) { mName = name; ProfileDefinition = profile; }
		internal override string StepClassName(ReleaseVersion release) { return release < ReleaseVersion.IFC4 ? "IFCGENERALPROFILEPROPERTIES" : "IFCPROFILEPROPERTIES"; }
	}
	[Step] public class IfcGeneralProfileProperties : IfcProfileProperties { internal IfcGeneralProfileProperties() { } public IfcGeneralProfileProperties(string name, string description, IfcProfileDef profile, List<int> genData) : base(name, profile, genData) { } }
	[Step("$")] public class IfcExternalReferenceRelationship : STPEntity { internal IfcExternalReferenceRelationship() { } }
	[Step("$")] public class IfcResourceConstraintRelationship : STPEntity { internal IfcResourceConstraintRelationship() { } }

	/// <summary>Under the in-house IfcProfileDef: each profile adds its attributes to the profile's
	/// type and name.</summary>
	public abstract class IfcParameterizedProfileDef : IfcProfileDef
	{
		public Ifc.IfcAxis2Placement2D Position;
		protected IfcParameterizedProfileDef() { }
		/// <summary>IFC2x3 requires the position: there it is the origin.</summary>
		protected IfcParameterizedProfileDef(STPModelData m, string name, List<int> genData) : base(m, name, genData)
		{
			if (m.schema == Schema.IFC2x3) Position = new IfcAxis2Placement2D(m, new Point2d(0, 0), genData);
		}
		protected abstract IEnumerable<object> Dims();
		internal override string STPData() { return base.STPData() + "," + ParserSTEP.Write(Position) + string.Concat(Dims().Select(d => "," + ParserSTEP.Write(d))); }
		internal bool Is2x3 { get { return mModel.schema == Schema.IFC2x3; } }
	}
	public class IfcRectangleProfileDef : IfcParameterizedProfileDef
	{
		internal double mXDim, mYDim;
		internal IfcRectangleProfileDef() { }
		public IfcRectangleProfileDef(STPModelData m, string name, double depth, double width, List<int> genData) : base(m, name, genData) { mXDim = width; mYDim = depth; }
		protected override IEnumerable<object> Dims() { return new object[] { mXDim, mYDim }; }
	}
	public class IfcRoundedRectangleProfileDef : IfcRectangleProfileDef
	{
		internal double mRoundingRadius;
		internal IfcRoundedRectangleProfileDef() { }
		protected override IEnumerable<object> Dims() { return base.Dims().Concat(new object[] { mRoundingRadius }); }
	}
	public class IfcRectangleHollowProfileDef : IfcRectangleProfileDef
	{
		internal double mWallThickness, mInnerFilletRadius, mOuterFilletRadius;
		internal IfcRectangleHollowProfileDef() { }
		public IfcRectangleHollowProfileDef(STPModelData m, string name, double depth, double width, double wallThickness, double outerFilletRadius, double innerFilletRadius, List<int> genData) : base(m, name, depth, width, genData)
		{
			mWallThickness = wallThickness; mOuterFilletRadius = outerFilletRadius; mInnerFilletRadius = innerFilletRadius;
		}
		protected override IEnumerable<object> Dims() { return base.Dims().Concat(new object[] { mWallThickness, Opt(mInnerFilletRadius), Opt(mOuterFilletRadius) }); }
	}
	public class IfcCircleProfileDef : IfcParameterizedProfileDef
	{
		internal double mRadius;
		internal IfcCircleProfileDef() { }
		public IfcCircleProfileDef(STPModelData m, string name, double radius, List<int> genData) : base(m, name, genData) { mRadius = radius; }
		protected override IEnumerable<object> Dims() { return new object[] { mRadius }; }
	}
	public class IfcCircleHollowProfileDef : IfcCircleProfileDef
	{
		internal double mWallThickness;
		internal IfcCircleHollowProfileDef() { }
		public IfcCircleHollowProfileDef(STPModelData m, string name, double radius, double wallThickness, List<int> genData) : base(m, name, radius, genData) { mWallThickness = wallThickness; }
		protected override IEnumerable<object> Dims() { return base.Dims().Concat(new object[] { mWallThickness }); }
	}
	public class IfcEllipseProfileDef : IfcParameterizedProfileDef
	{
		internal double mSemiAxis1, mSemiAxis2;
		internal IfcEllipseProfileDef() { }
		protected override IEnumerable<object> Dims() { return new object[] { mSemiAxis1, mSemiAxis2 }; }
	}
	public class IfcIShapeProfileDef : IfcParameterizedProfileDef
	{
		internal double mOverallWidth, mOverallDepth, mWebThickness, mFlangeThickness, mFilletRadius, mFlangeEdgeRadius, mFlangeSlope;
		internal IfcIShapeProfileDef() { }
		public IfcIShapeProfileDef(STPModelData m, string name, double depth, double width, double webThickness, double flangeThickness, double filletRadius, double edgeRadius, double slope, List<int> genData) : base(m, name, genData)
		{
			mOverallDepth = depth; mOverallWidth = width; mWebThickness = webThickness; mFlangeThickness = flangeThickness; mFilletRadius = filletRadius; mFlangeEdgeRadius = edgeRadius; mFlangeSlope = slope;
		}
		protected override IEnumerable<object> Dims()
		{
			var d = new object[] { mOverallWidth, mOverallDepth, mWebThickness, mFlangeThickness, Opt(mFilletRadius) };
			return Is2x3 ? d : d.Concat(new object[] { Opt(mFlangeEdgeRadius), Opt(mFlangeSlope) });
		}
	}
	public class IfcAsymmetricIShapeProfileDef : IfcParameterizedProfileDef
	{
		internal double mBottomFlangeWidth, mOverallDepth, mWebThickness, mBottomFlangeThickness, mBottomFlangeFilletRadius, mTopFlangeWidth, mTopFlangeThickness, mTopFlangeFilletRadius;
		internal IfcAsymmetricIShapeProfileDef() { }
		protected override IEnumerable<object> Dims()
		{
			var d = new object[] { mBottomFlangeWidth, mOverallDepth, mWebThickness, mBottomFlangeThickness, Opt(mBottomFlangeFilletRadius), mTopFlangeWidth, Opt(mTopFlangeThickness), Opt(mTopFlangeFilletRadius) };
			return d.Concat(Is2x3 ? new object[] { null } : new object[] { null, null, null, null });
		}
	}
	public class IfcLShapeProfileDef : IfcParameterizedProfileDef
	{
		internal double mDepth, mWidth, mThickness, mFilletRadius, mEdgeRadius, mLegSlope;
		internal IfcLShapeProfileDef() { }
		public IfcLShapeProfileDef(STPModelData m, string name, double depth, double width, double thickness, double filletRadius, double edgeRadius, double legSlope, List<int> genData) : base(m, name, genData)
		{
			mDepth = depth; mWidth = width; mThickness = thickness; mFilletRadius = filletRadius; mEdgeRadius = edgeRadius; mLegSlope = legSlope;
		}
		protected override IEnumerable<object> Dims() { return new object[] { mDepth, mWidth, mThickness, Opt(mFilletRadius), Opt(mEdgeRadius), Opt(mLegSlope) }.Concat(Is2x3 ? new object[] { null, null } : new object[0]); }
	}
	public class IfcUShapeProfileDef : IfcParameterizedProfileDef
	{
		internal double mDepth, mFlangeWidth, mWebThickness, mFlangeThickness, mFilletRadius, mEdgeRadius, mFlangeSlope;
		internal IfcUShapeProfileDef() { }
		public IfcUShapeProfileDef(STPModelData m, string name, double depth, double flangeWidth, double webThickness, double flangeThickness, double filletRadius, double edgeRadius, double slope, List<int> genData) : base(m, name, genData)
		{
			mDepth = depth; mFlangeWidth = flangeWidth; mWebThickness = webThickness; mFlangeThickness = flangeThickness; mFilletRadius = filletRadius; mEdgeRadius = edgeRadius; mFlangeSlope = slope;
		}
		protected override IEnumerable<object> Dims() { return new object[] { mDepth, mFlangeWidth, mWebThickness, mFlangeThickness, Opt(mFilletRadius), Opt(mEdgeRadius), Opt(mFlangeSlope) }.Concat(Is2x3 ? new object[] { null } : new object[0]); }
	}
	/// <summary>mEndDepth is kept for the in-house section mapping, not written.</summary>
	public class IfcTShapeProfileDef : IfcParameterizedProfileDef
	{
		internal double mOverallDepth, mOverallWidth, mWebThickness, mFlangeThickness, mFilletRadius, mFlangeEdgeRadius, mEndFilletRadius, mEndDepth;
		internal IfcTShapeProfileDef() { }
		protected override IEnumerable<object> Dims() { return new object[] { mOverallDepth, mOverallWidth, mWebThickness, mFlangeThickness, Opt(mFilletRadius), Opt(mFlangeEdgeRadius), Opt(mEndFilletRadius), null, null }.Concat(Is2x3 ? new object[] { null } : new object[0]); }
	}
	/// <summary>One wall thickness: mFlangeThickness reads the same as mWebThickness.</summary>
	public class IfcCShapeProfileDef : IfcParameterizedProfileDef
	{
		internal double mDepth, mWidth, mWebThickness, mGirth;
		internal double mFlangeThickness { get { return mWebThickness; } }
		internal IfcCShapeProfileDef() { }
		protected override IEnumerable<object> Dims() { return new object[] { mDepth, mWidth, mWebThickness, mGirth, null }.Concat(Is2x3 ? new object[] { null } : new object[0]); }
	}
	public class IfcArbitraryClosedProfileDef : IfcProfileDef
	{
		public IfcCurve OuterCurve;
		internal IfcArbitraryClosedProfileDef() { }
		public IfcArbitraryClosedProfileDef(string name, IfcCurve outer, List<int> genData) : base(outer.mModel, name, genData) { OuterCurve = outer; }
		internal override string STPData() { return base.STPData() + "," + ParserSTEP.Write(OuterCurve); }
	}
	public class IfcArbitraryOpenProfileDef : IfcProfileDef
	{
		public IfcBoundedCurve Curve;
		internal IfcArbitraryOpenProfileDef() { }
		public IfcArbitraryOpenProfileDef(string name, IfcBoundedCurve curve, List<int> genData) : base(curve.mModel, name, genData) { Curve = curve; mProfileType = IfcProfileTypeEnum.CURVE; }
		internal override string STPData() { return base.STPData() + "," + ParserSTEP.Write(Curve); }
	}
	public class IfcArbitraryProfileDefWithVoids : IfcArbitraryClosedProfileDef
	{
		public List<IfcCurve> InnerCurves = new List<IfcCurve>();
		internal IfcArbitraryProfileDefWithVoids() { }
		public IfcArbitraryProfileDefWithVoids(string name, IfcCurve outer, List<IfcCurve> inner, List<int> genData) : base(name, outer, genData) { InnerCurves.AddRange(inner); }
		public IfcArbitraryProfileDefWithVoids(string name, IfcPolyline outer, IfcPolyline inner, List<int> genData) : base(name, outer, genData) { InnerCurves.Add(inner); }
		internal override string STPData() { return base.STPData() + "," + ParserSTEP.Write(InnerCurves); }
	}
	[Step("Axis1,Axis2,LocalOrigin,Scale")]
	public class IfcCartesianTransformationOperator2D : STPEntity
	{
		public Ifc.IfcDirection Axis1, Axis2; public Ifc.IfcCartesianPoint LocalOrigin; public double Scale = double.NaN;
		internal IfcCartesianTransformationOperator2D() { }
		/// <summary>The operator as a transform (scale, then the axes about the origin).</summary>
		public Transform Ax2p2_effective
		{
			get
			{
				Vector3d x = Axis1?.Vector ?? Vector3d.XAxis, y = Axis2?.Vector ?? Vector3d.CrossProduct(Vector3d.ZAxis, x);
				var t = Transform.ChangeBasis(new Plane(LocalOrigin?.Location ?? Point3d.Origin, x, y), Plane.WorldXY);
				return double.IsNaN(Scale) ? t : t * Transform.Scale(Point3d.Origin, Scale);
			}
		}
	}
	public class IfcDerivedProfileDef : IfcProfileDef
	{
		public IfcProfileDef Parent; public IfcCartesianTransformationOperator2D Corigin; public string Label;
		internal IfcDerivedProfileDef() { }
		internal override string STPData() { return base.STPData() + "," + ParserSTEP.Write(Parent) + "," + ParserSTEP.Write(Corigin) + "," + ParserSTEP.Write(Label); }
	}
}
