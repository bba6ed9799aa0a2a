// Stands in for part of the maker's IFC/STEP library: materials, material layers and layer sets,
// material profiles and profile sets, and the parameterized profile definitions.
using System.Collections.Generic;
using System.Linq;

namespace ZenviNia.Ifc
{
	public interface IfcMaterialSelect { }
	[Step]
	public abstract class IfcMaterialDefinition : BaseClassIfc, IfcMaterialSelect
	{
		protected IfcMaterialDefinition() { }
		protected IfcMaterialDefinition(DatabaseIfc db) : base(db) { }
	}
	[Step("Name,Description@4,Category@4")]
	public class IfcMaterial : IfcMaterialDefinition
	{
		public string Name, Description, Category;
		/// <summary>The plug-in's material this one was made from (a project object).</summary>
		public dynamic mStructMaterial;
		internal IfcMaterial() { }
		public IfcMaterial(DatabaseIfc db, string name) : base(db) { Name = name; }
	}
	[Step("Material,LayerThickness,IsVentilated,Name@4,Description@4,Category@4,Priority@4")]
	public class IfcMaterialLayer : IfcMaterialDefinition
	{
		public IfcMaterial Material;
		public double LayerThickness;
		public bool? IsVentilated;
		public string Name, Description, Category;
		public int? Priority;
		internal IfcMaterialLayer() { }
		public IfcMaterialLayer(IfcMaterial material, double thickness, string name) : base(material.mDays) { Material = material; LayerThickness = thickness; Name = string.IsNullOrEmpty(name) ? null : name; }
	}
	[Step("MaterialLayers,LayerSetName,Description@4")]
	public class IfcMaterialLayerSet : IfcMaterialDefinition
	{
		public List<IfcMaterialLayer> MaterialLayers = new List<IfcMaterialLayer>();
		public string LayerSetName, Description;
		/// <summary>The plug-in's area property made from this layer set (a project object).</summary>
		public dynamic mProp;
		internal IfcMaterialLayerSet() { }
		public IfcMaterialLayerSet(IfcMaterialLayer layer, string name) : this(new[] { layer }, name) { }
		public IfcMaterialLayerSet(IEnumerable<IfcMaterialLayer> layers, string name) : base(layers.First().mDays) { MaterialLayers.AddRange(layers); LayerSetName = name; }
		public string Name { get { return LayerSetName; } set { LayerSetName = value; } }
		public double TotalThickness { get { return MaterialLayers.Sum(l => l.LayerThickness); } }
		/// <summary>The middle of the layers measured from the first layer's outer face.</summary>
		public double MidPlaneOffset { get { return TotalThickness / 2; } }
		/// <summary>The thinnest layer thicker than zero.</summary>
		public void getMinThickness(out double thickness, out IfcMaterial material)
		{
			var l = MaterialLayers.Where(x => x.LayerThickness > 0).OrderBy(x => x.LayerThickness).FirstOrDefault();
			thickness = l == null ? 0 : l.LayerThickness; material = l?.Material;
		}
	}
	public enum IfcLayerSetDirectionEnum { AXIS1, AXIS2, AXIS3 }
	public enum IfcDirectionSenseEnum { POSITIVE, NEGATIVE }
	/// <summary>
	/// Layer set usage derives straight from BaseClassIfc in this stub, while the IFC4 schema puts
	/// it under the abstract IfcMaterialUsageDefinition, alongside profile set usage.
	/// </summary>
	[Step("ForLayerSet,LayerSetDirection,DirectionSense,OffsetFromReferenceLine,ReferenceExtent@4")]
	public class IfcMaterialLayerSetUsage : BaseClassIfc, IfcMaterialSelect
	{
		public IfcMaterialLayerSet ForLayerSet;
		public IfcLayerSetDirectionEnum LayerSetDirection = IfcLayerSetDirectionEnum.AXIS3;
		public IfcDirectionSenseEnum DirectionSense = IfcDirectionSenseEnum.POSITIVE;
		public double OffsetFromReferenceLine, ReferenceExtent = double.NaN;
		internal IfcMaterialLayerSetUsage() { }
		public IfcMaterialLayerSetUsage(IfcMaterialLayerSet layerSet, IfcLayerSetDirectionEnum direction, IfcDirectionSenseEnum sense, double offset) : base(layerSet.mDays)
		{
			ForLayerSet = layerSet; LayerSetDirection = direction; DirectionSense = sense; OffsetFromReferenceLine = offset;
		}
		public double totalThickness() { return ForLayerSet.TotalThickness; }
	}
	[Step("Name,Description,Material,Profile,Priority,Category")]
	public class IfcMaterialProfile : IfcMaterialDefinition
	{
		public string Name, Description;
		public IfcMaterial Material;
		public IfcProfileDef Profile;
		public int? Priority;
		public string Category;
		internal IfcMaterialProfile() { }
		public IfcMaterialProfile(string name, IfcMaterial material, IfcProfileDef profile) : base(profile.mDays) { Name = name; Material = material; Profile = profile; }
	}
	[Step("Name,Description,MaterialProfiles,CompositeProfile")]
	public class IfcMaterialProfileSet : IfcMaterialDefinition
	{
		public string Name, Description;
		public List<IfcMaterialProfile> MaterialProfiles = new List<IfcMaterialProfile>();
		public BaseClassIfc CompositeProfile;
		internal IfcMaterialProfileSet() { }
		public IfcMaterialProfileSet(string name, IfcMaterialProfile profile) : this(name, new[] { profile }) { }
		public IfcMaterialProfileSet(string name, IEnumerable<IfcMaterialProfile> profiles) : base(profiles.First().mDays) { Name = name; MaterialProfiles.AddRange(profiles); }
	}
	public enum IfcCardinalPointReference { DEFAULT = 0, BOTLEFT = 1, BOTMID, BOTRIGHT, MIDLEFT, MID, MIDRIGHT, TOPLEFT, TOPMID, TOPRIGHT, CENTROID, BOTCENT, LEFTCENT, RIGHTCENT, TOPCENT, SHEARCENT, BOTSHEAR, LEFTSHEAR, RIGHTSHEAR, TOPSHEAR }
	/// <summary>
	/// Profile set usage also derives straight from BaseClassIfc in this stub, not from
	/// IfcMaterialUsageDefinition as in the IFC4 schema.
	/// </summary>
	[Step("ForProfileSet,CardinalPoint,ReferenceExtent")]
	public class IfcMaterialProfileSetUsage : BaseClassIfc, IfcMaterialSelect
	{
		public IfcMaterialProfileSet ForProfileSet;
		/// <summary>The cardinal point as the IFC integer 1 to 19, unset for DEFAULT.</summary>
		public int? CardinalPoint;
		public double ReferenceExtent = double.NaN;
		internal IfcMaterialProfileSetUsage() { }
		public IfcMaterialProfileSetUsage(IfcMaterialProfileSet set, IfcCardinalPointReference point) : base(set.mDays)
		{
			ForProfileSet = set; if (point != IfcCardinalPointReference.DEFAULT) CardinalPoint = (int)point;
		}
	}

	[Step("Position")]
	public abstract class IfcParameterizedProfileDef : IfcProfileDef
	{
		public IfcAxis2Placement2D Position;
		protected IfcParameterizedProfileDef() { }
		/// <summary>IFC2x3 requires the position: there it is the origin.</summary>
		protected IfcParameterizedProfileDef(DatabaseIfc db, string name) : base(db, name)
		{
			if (db.Release < ReleaseVersion.IFC4) Position = new IfcAxis2Placement2D(new IfcCartesianPoint(db, 0, 0));
		}
	}
	[Step("XDim,YDim")]
	public class IfcRectangleProfileDef : IfcParameterizedProfileDef
	{
		public double XDim, YDim;
		internal IfcRectangleProfileDef() { }
		public IfcRectangleProfileDef(DatabaseIfc db, string name, double depth, double width) : base(db, name) { XDim = width; YDim = depth; }
	}
	[Step("WallThickness,InnerFilletRadius,OuterFilletRadius")]
	public class IfcRectangleHollowProfileDef : IfcRectangleProfileDef
	{
		public double WallThickness, InnerFilletRadius = double.NaN, OuterFilletRadius = double.NaN;
		internal IfcRectangleHollowProfileDef() { }
		public IfcRectangleHollowProfileDef(DatabaseIfc db, string name, double depth, double width, double wallThickness, double outerFilletRadius, double innerFilletRadius) : base(db, name, depth, width)
		{
			WallThickness = wallThickness; OuterFilletRadius = outerFilletRadius > 0 ? outerFilletRadius : double.NaN; InnerFilletRadius = innerFilletRadius > 0 ? innerFilletRadius : double.NaN;
		}
	}
	[Step("Radius")]
	public class IfcCircleProfileDef : IfcParameterizedProfileDef
	{
		public double Radius;
		internal IfcCircleProfileDef() { }
		public IfcCircleProfileDef(DatabaseIfc db, string name, double radius) : base(db, name) { Radius = radius; }
	}
	[Step("WallThickness")]
	public class IfcCircleHollowProfileDef : IfcCircleProfileDef
	{
		public double WallThickness;
		internal IfcCircleHollowProfileDef() { }
		public IfcCircleHollowProfileDef(DatabaseIfc db, string name, double radius, double wallThickness) : base(db, name, radius) { WallThickness = wallThickness; }
	}
	[Step("OverallWidth,OverallDepth,WebThickness,FlangeThickness,FilletRadius,FlangeEdgeRadius@4,FlangeSlope@4")]
	public class IfcIShapeProfileDef : IfcParameterizedProfileDef
	{
		public double OverallWidth, OverallDepth, WebThickness, FlangeThickness, FilletRadius = double.NaN, FlangeEdgeRadius = double.NaN, FlangeSlope = double.NaN;
		internal IfcIShapeProfileDef() { }
		public IfcIShapeProfileDef(DatabaseIfc db, string name, double depth, double width, double webThickness, double flangeThickness, double filletRadius, double edgeRadius, double slope) : base(db, name)
		{
			OverallDepth = depth; OverallWidth = width; WebThickness = webThickness; FlangeThickness = flangeThickness;
			FilletRadius = Opt(filletRadius); FlangeEdgeRadius = Opt(edgeRadius); FlangeSlope = Opt(slope);
		}
		internal static double Opt(double v) { return v > 0 ? v : double.NaN; }
	}
	[Step("Depth,Width,Thickness,FilletRadius,EdgeRadius,LegSlope,$@3,$@3")]
	public class IfcLShapeProfileDef : IfcParameterizedProfileDef
	{
		public double Depth, Width = double.NaN, Thickness, FilletRadius = double.NaN, EdgeRadius = double.NaN, LegSlope = double.NaN;
		internal IfcLShapeProfileDef() { }
		public IfcLShapeProfileDef(DatabaseIfc db, string name, double depth, double width, double thickness, double filletRadius, double edgeRadius, double legSlope) : base(db, name)
		{
			Depth = depth; Width = width; Thickness = thickness; FilletRadius = IfcIShapeProfileDef.Opt(filletRadius); EdgeRadius = IfcIShapeProfileDef.Opt(edgeRadius); LegSlope = IfcIShapeProfileDef.Opt(legSlope);
		}
	}
	[Step("Depth,FlangeWidth,WebThickness,FlangeThickness,FilletRadius,EdgeRadius,FlangeSlope,$@3")]
	public class IfcUShapeProfileDef : IfcParameterizedProfileDef
	{
		public double Depth, FlangeWidth, WebThickness, FlangeThickness, FilletRadius = double.NaN, EdgeRadius = double.NaN, FlangeSlope = double.NaN;
		internal IfcUShapeProfileDef() { }
		public IfcUShapeProfileDef(DatabaseIfc db, string name, double depth, double flangeWidth, double webThickness, double flangeThickness, double filletRadius, double edgeRadius, double slope) : base(db, name)
		{
			Depth = depth; FlangeWidth = flangeWidth; WebThickness = webThickness; FlangeThickness = flangeThickness;
			FilletRadius = IfcIShapeProfileDef.Opt(filletRadius); EdgeRadius = IfcIShapeProfileDef.Opt(edgeRadius); FlangeSlope = IfcIShapeProfileDef.Opt(slope);
		}
	}
}
