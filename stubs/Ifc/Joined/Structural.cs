// Stands in for part of the maker's older IFC/STEP library (namespace ZenviNia.IFC): the
// structural analysis model, point connections and surface members under the in-house structural
// classes, boundary conditions, eccentric connections, loads, load groups and cases, actions.
using System.Collections.Generic;
using System.Linq;
using Rhino.Geometry;
using ZenviNia.Ifc;
using ZenviNia.STEP;

namespace ZenviNia.IFC
{
	public enum IfcStructuralCurveTypeEnum { RIGID_JOINED_MEMBER, PIN_JOINED_MEMBER, CABLE, TENSION_MEMBER, COMPRESSION_MEMBER, USERDEFINED, NOTDEFINED }
	public enum IfcStructuralSurfaceTypeEnum { BENDING_ELEMENT, MEMBRANE_ELEMENT, SHELL, USERDEFINED, NOTDEFINED }
	public enum IfcStructuralCurveActivityTypeEnum { CONST, LINEAR, POLYGONAL, EQUIDISTANT, SINUS, PARABOLA, DISCRETE, USERDEFINED, NOTDEFINED }
	public enum IfcLoadGroupTypeEnum { LOAD_GROUP, LOAD_CASE, LOAD_COMBINATION, USERDEFINED, NOTDEFINED }
	public enum IfcGlobalOrLocalEnum { GLOBAL_COORDS, LOCAL_COORDS }
	public enum IfcProjectedOrTrueLengthEnum { PROJECTED_LENGTH, TRUE_LENGTH }

	/// <summary>Under the in-house IfcSystem: the model serves the building; its items share the
	/// building's placement.</summary>
	[Step("PredefinedType,OrientationOf2DPlane,LoadedBy,HasResults,SharedPlacement@4")]
	public class IfcStructuralAnalysisModel : IfcSystem
	{
		public IfcAnalysisModelTypeEnum PredefinedType = IfcAnalysisModelTypeEnum.NOTDEFINED;
		public Ifc.IfcAxis2Placement3D OrientationOf2DPlane;
		public List<IfcStructuralLoadGroup> LoadedBy = new List<IfcStructuralLoadGroup>();
		public List<STPEntity> HasResults = new List<STPEntity>();
		public IfcObjectPlacement SharedPlacement;
		public List<IfcStructuralMember> Members = new List<IfcStructuralMember>();
		internal IfcStructuralAnalysisModel() { }
		public IfcStructuralAnalysisModel(IfcSpatialElement building, string name, IfcAnalysisModelTypeEnum type, List<int> genData) : base(building, name, genData)
		{
			PredefinedType = type; SharedPlacement = new IfcLocalPlacement(mModel, building, null, Plane.WorldXY, genData);
		}
		public STPModelData Database { get { return mModel; } }
		public STPModelData Unit { get { return mModel; } }
		public STPModelData mDataSource { get { return mModel; } }
		public override string KeyWord { get { return "IFCSTRUCTURALANALYSISMODEL"; } }
		internal override string STPData() { return base.STPData() + OwnData(typeof(IfcStructuralAnalysisModel)); }
	}
	/// <summary>Under the in-house IfcStructuralConnection: a connection at a vertex.</summary>
	[Step("ConditionCoordinateSystem@4")]
	public class IfcStructuralPointConnection : IfcStructuralConnection
	{
		public Ifc.IfcAxis2Placement3D ConditionCoordinateSystem;
		internal IfcStructuralPointConnection() { }
		public IfcStructuralPointConnection(IfcStructuralAnalysisModel sm, Point3d point, IfcBoundaryNodeCondition condition, Ifc.IfcAxis2Placement3D conditionCoordinateSystem, int id, List<int> genData)
			: base(sm, new IfcVertexPoint(sm.mModel, point, genData), condition, id, genData)
		{
			ConditionCoordinateSystem = conditionCoordinateSystem; ObjectPlacement = sm.SharedPlacement;
		}
		public IfcVertexPoint GetVertex() { return Representation?.Representations.SelectMany(r => r.Items).OfType<IfcVertexPoint>().FirstOrDefault(); }
		public override string KeyWord { get { return "IFCSTRUCTURALPOINTCONNECTION"; } }
		internal override string STPData() { return base.STPData() + OwnData(typeof(IfcStructuralPointConnection)); }
	}
	/// <summary>Under the in-house IfcStructuralMember: a member on a face.</summary>
	[Step("PredefinedType,Thickness")]
	public class IfcStructuralSurfaceMember : IfcStructuralMember
	{
		public IfcStructuralSurfaceTypeEnum PredefinedType = IfcStructuralSurfaceTypeEnum.NOTDEFINED;
		public double Thickness = double.NaN;
		internal IfcStructuralSurfaceMember() { }
		public IfcStructuralSurfaceMember(IfcStructuralAnalysisModel sm, IfcFace face, IfcStructuralSurfaceTypeEnum type, double thickness, IfcMaterial material, int id, List<int> genData)
			: base(sm, new IfcTopologyRepresentation(face, "Reference", genData), material, id, genData)
		{
			PredefinedType = type; Thickness = thickness; ObjectPlacement = sm.SharedPlacement;
		}
		public override string KeyWord { get { return "IFCSTRUCTURALSURFACEMEMBER"; } }
		internal override string STPData() { return base.STPData() + OwnData(typeof(IfcStructuralSurfaceMember)); }
	}

	[Step("mName")]
	public abstract class IfcBoundaryCondition : STPEntity
	{
		protected IfcBoundaryCondition() { }
		protected IfcBoundaryCondition(STPModelData m, string name, List<int> genData) : base(m, genData) { mName = string.IsNullOrEmpty(name) ? null : name; }
	}
	public class IfcTranslationalStiffnessSelect { public bool Rigid; public IfcTranslationalStiffnessSelect(bool rigid) { Rigid = rigid; } }
	public class IfcRotationalStiffnessSelect { public bool Rigid; public IfcRotationalStiffnessSelect(bool rigid) { Rigid = rigid; } }
	[Step("TranslationalStiffnessX,TranslationalStiffnessY,TranslationalStiffnessZ,RotationalStiffnessX,RotationalStiffnessY,RotationalStiffnessZ")]
	public class IfcBoundaryNodeCondition : IfcBoundaryCondition
	{
		/// <summary>IFC4: IFCBOOLEAN(.T.) for a fixed direction. IFC2x3 has no boolean form (plain
		/// stiffness values): -1. marks a fixed direction, 0. a free one.</summary>
		public object TranslationalStiffnessX, TranslationalStiffnessY, TranslationalStiffnessZ, RotationalStiffnessX, RotationalStiffnessY, RotationalStiffnessZ;
		internal IfcBoundaryNodeCondition() { }
		public IfcBoundaryNodeCondition(STPModelData m, string name, bool x, bool y, bool z, bool rx, bool ry, bool rz, List<int> genData = null) : base(m, name, genData)
		{
			var v = new[] { x, y, z, rx, ry, rz }.Select(f => m.schema == Schema.IFC2x3 ? (object)(f ? -1.0 : 0.0) : new StepTyped("IFCBOOLEAN", f)).ToArray();
			TranslationalStiffnessX = v[0]; TranslationalStiffnessY = v[1]; TranslationalStiffnessZ = v[2]; RotationalStiffnessX = v[3]; RotationalStiffnessY = v[4]; RotationalStiffnessZ = v[5];
		}
		public IfcBoundaryNodeCondition(STPModelData m, string name, IfcTranslationalStiffnessSelect x, IfcTranslationalStiffnessSelect y, IfcTranslationalStiffnessSelect z,
			IfcRotationalStiffnessSelect rx, IfcRotationalStiffnessSelect ry, IfcRotationalStiffnessSelect rz, List<int> genData) : this(m, name, x.Rigid, y.Rigid, z.Rigid, rx.Rigid, ry.Rigid, rz.Rigid, genData) { }
		static bool Fixed(object v) { return v is StepTyped t ? t.Value is StepEnum e ? e.Name == "T" : Equals(t.Value, true) : v is double d && d != 0; }
		/// <summary>The end release: a free direction is released.</summary>
		internal ZenviNia.Structure.Elements.StructElementRelease GetRelease()
		{
			return new ZenviNia.Structure.Elements.StructElementRelease(!Fixed(TranslationalStiffnessX), !Fixed(TranslationalStiffnessY), !Fixed(TranslationalStiffnessZ),
				!Fixed(RotationalStiffnessX), !Fixed(RotationalStiffnessY), !Fixed(RotationalStiffnessZ));
		}
	}
	[Step("mName")] public abstract class IfcStructuralConnectionCondition : STPEntity { protected IfcStructuralConnectionCondition() { } }
	[Step] public abstract class IfcConnectionGeometry : STPEntity { protected IfcConnectionGeometry() { } protected IfcConnectionGeometry(STPModelData m, List<int> genData) : base(m, genData) { } }
	[Step("PointOnRelatingElement,PointOnRelatedElement")]
	public abstract class IfcConnectionPointGeometry : IfcConnectionGeometry
	{
		public IfcPointOrVertexPoint PointOnRelatingElement, PointOnRelatedElement;
		protected IfcConnectionPointGeometry() { }
		protected IfcConnectionPointGeometry(STPModelData m, IfcPointOrVertexPoint point, List<int> genData) : base(m, genData) { PointOnRelatingElement = point; }
	}
	[Step("EccentricityInX,EccentricityInY,EccentricityInZ")]
	public class IfcConnectionPointEccentricity : IfcConnectionPointGeometry
	{
		public double EccentricityInX, EccentricityInY, EccentricityInZ;
		internal IfcConnectionPointEccentricity() { }
		public IfcConnectionPointEccentricity(STPModelData m, IfcPointOrVertexPoint point, Vector3d eccentricity, List<int> genData) : base(m, point, genData)
		{
			EccentricityInX = eccentricity.X; EccentricityInY = eccentricity.Y; EccentricityInZ = eccentricity.Z;
		}
		public Vector3d Eccentricity { get { return new Vector3d(EccentricityInX, EccentricityInY, EccentricityInZ); } }
	}
	[Step("RelatingStructuralMember,RelatedStructuralConnection,AppliedCondition,AdditionalConditions,SupportedLength,ConditionCoordinateSystem")]
	public class IfcRelConnectsStructuralMember : IfcRelationship
	{
		public IfcStructuralMember RelatingStructuralMember;
		public IfcStructuralConnection RelatedStructuralConnection;
		public IfcBoundaryCondition AppliedCondition;
		public IfcStructuralConnectionCondition AdditionalConditions;
		public double SupportedLength = double.NaN;
		public Ifc.IfcAxis2Placement3D ConditionCoordinateSystem;
		internal IfcRelConnectsStructuralMember() { }
		public IfcRelConnectsStructuralMember(IfcStructuralMember member, IfcStructuralConnection connection, List<int> genData) : base(member.mModel, genData)
		{
			RelatingStructuralMember = member; RelatedStructuralConnection = connection; Relink();
		}
		internal override void Relink()
		{
			if (!RelatingStructuralMember.mConnectedBy.Contains(this)) RelatingStructuralMember.mConnectedBy.Add(this);
			if (!RelatedStructuralConnection.mConnectsStructuralMembers.Contains(this)) RelatedStructuralConnection.mConnectsStructuralMembers.Add(this);
		}
		public override bool Destruct(bool children)
		{
			RelatingStructuralMember.mConnectedBy.Remove(this); RelatedStructuralConnection.mConnectsStructuralMembers.Remove(this);
			return base.Destruct(children);
		}
	}
	[Step("ConnectionConstraint")]
	public class IfcRelConnectsWithEccentricity : IfcRelConnectsStructuralMember
	{
		public IfcConnectionGeometry ConnectionConstraint;
		internal IfcRelConnectsWithEccentricity() { }
		public IfcRelConnectsWithEccentricity(IfcStructuralMember member, IfcStructuralConnection connection, IfcConnectionGeometry constraint, List<int> genData) : base(member, connection, genData) { ConnectionConstraint = constraint; }
	}
	[Step("RelatingElement,RelatedStructuralActivity")]
	public class IfcRelConnectsStructuralActivity : IfcRelationship
	{
		public IfcStructuralItem RelatingElement; public IfcStructuralActivity RelatedStructuralActivity;
		internal IfcRelConnectsStructuralActivity() { }
		public IfcRelConnectsStructuralActivity(IfcStructuralItem item, IfcStructuralActivity activity, List<int> genData) : base(item.mModel, genData)
		{
			RelatingElement = item; RelatedStructuralActivity = activity; item.mAssignedStructuralActivity.Add(this);
		}
	}

	[Step("mName")]
	public abstract class IfcStructuralLoad : STPEntity
	{
		protected IfcStructuralLoad() { }
		protected IfcStructuralLoad(STPModelData m, string name, List<int> genData) : base(m, genData) { mName = string.IsNullOrEmpty(name) ? null : name; }
	}
	[Step] public abstract class IfcStructuralLoadStatic : IfcStructuralLoad { protected IfcStructuralLoadStatic() { } protected IfcStructuralLoadStatic(STPModelData m, string name, List<int> genData) : base(m, name, genData) { } }
	[Step("ForceX,ForceY,ForceZ,MomentX,MomentY,MomentZ")]
	public class IfcStructuralLoadSingleForce : IfcStructuralLoadStatic
	{
		public double ForceX, ForceY, ForceZ, MomentX, MomentY, MomentZ;
		internal IfcStructuralLoadSingleForce() { }
		public IfcStructuralLoadSingleForce(STPModelData m, string name, Vector3d force, Vector3d moment, List<int> genData) : base(m, name, genData)
		{
			ForceX = force.X; ForceY = force.Y; ForceZ = force.Z; MomentX = moment.X; MomentY = moment.Y; MomentZ = moment.Z;
		}
	}
	[Step("WarpingMoment")]
	public class IfcStructuralLoadSingleForceWarping : IfcStructuralLoadSingleForce
	{
		public double WarpingMoment = double.NaN;
		internal IfcStructuralLoadSingleForceWarping() { }
		public IfcStructuralLoadSingleForceWarping(STPModelData m, string name, Vector3d force, Vector3d moment, List<int> genData) : base(m, name, force, moment, genData) { }
	}
	[Step("LinearForceX,LinearForceY,LinearForceZ,LinearMomentX,LinearMomentY,LinearMomentZ")]
	public class IfcStructuralLoadLinearForce : IfcStructuralLoadStatic
	{
		public double LinearForceX, LinearForceY, LinearForceZ, LinearMomentX, LinearMomentY, LinearMomentZ;
		internal IfcStructuralLoadLinearForce() { }
		public IfcStructuralLoadLinearForce(STPModelData m, string name, Vector3d force, Vector3d moment, List<int> genData) : base(m, name, genData)
		{
			LinearForceX = force.X; LinearForceY = force.Y; LinearForceZ = force.Z; LinearMomentX = moment.X; LinearMomentY = moment.Y; LinearMomentZ = moment.Z;
		}
	}
	[Step("DeltaTConstant,DeltaTY,DeltaTZ")]
	public class IfcStructuralLoadTemperature : IfcStructuralLoadStatic
	{
		public double DeltaTConstant, DeltaTY, DeltaTZ;
		internal IfcStructuralLoadTemperature() { }
		public IfcStructuralLoadTemperature(STPModelData m, string name, double deltaT, double deltaTY, double deltaTZ, List<int> genData) : base(m, name, genData) { DeltaTConstant = deltaT; DeltaTY = deltaTY; DeltaTZ = deltaTZ; }
	}
	/// <summary>A load at a position along a member: an IFC load configuration (one value, one
	/// location).</summary>
	[Step("Values,Locations")]
	public class IfcStructuralLoadLocated : IfcStructuralLoad
	{
		public List<IfcStructuralLoad> Values = new List<IfcStructuralLoad>();
		public List<double[]> Locations = new List<double[]>();
		internal IfcStructuralLoadLocated() { }
		public IfcStructuralLoadLocated(STPModelData m, string name, IfcStructuralLoadSingleForce load, double position, List<int> genData) : base(m, name, genData) { Values.Add(load); Locations.Add(new[] { position }); }
		internal override string StepClassName(ReleaseVersion release) { return "IFCSTRUCTURALLOADCONFIGURATION"; }
	}

	[Step("AppliedLoad,GlobalOrLocal")]
	public abstract class IfcStructuralActivity : IfcProduct
	{
		public IfcStructuralLoad AppliedLoad;
		public IfcGlobalOrLocalEnum GlobalOrLocal;
		protected IfcStructuralActivity() { }
		/// <summary>An activity on the item, placed with it, in the load group.</summary>
		protected IfcStructuralActivity(IfcStructuralLoadGroup group, string name, IfcStructuralItem item, IfcStructuralLoad load, bool global, List<int> genData)
			: base(group.mModel, null, item.ObjectPlacement, (IfcProductRepresentation)null, genData)
		{
			mName = string.IsNullOrEmpty(name) ? null : name; AppliedLoad = load; GlobalOrLocal = global ? IfcGlobalOrLocalEnum.GLOBAL_COORDS : IfcGlobalOrLocalEnum.LOCAL_COORDS;
			group.IsGroupedBy[0].Assign(this);
			new IfcRelConnectsStructuralActivity(item, this, genData);
		}
	}
	[Step("DestabilizingLoad,$@3")]
	public abstract class IfcStructuralAction : IfcStructuralActivity
	{
		public bool DestabilizingLoad;
		protected IfcStructuralAction() { }
		protected IfcStructuralAction(IfcStructuralLoadGroup group, string name, IfcStructuralItem item, IfcStructuralLoad load, bool global, List<int> genData) : base(group, name, item, load, global, genData) { }
	}
	[Step]
	public class IfcStructuralPointAction : IfcStructuralAction
	{
		internal IfcStructuralPointAction() { }
		public IfcStructuralPointAction(IfcStructuralLoadGroup group, string name, IfcStructuralItem item, IfcStructuralLoad load, bool global, List<int> genData) : base(group, name, item, load, global, genData) { }
	}
	/// <summary>IFC2x3 names it IfcStructuralLinearAction.</summary>
	[Step("ProjectedOrTrue,PredefinedType@4")]
	public class IfcStructuralCurveAction : IfcStructuralAction
	{
		public IfcProjectedOrTrueLengthEnum ProjectedOrTrue;
		public IfcStructuralCurveActivityTypeEnum PredefinedType = IfcStructuralCurveActivityTypeEnum.CONST;
		internal IfcStructuralCurveAction() { }
		public IfcStructuralCurveAction(IfcStructuralLoadGroup group, IfcStructuralItem member, IfcStructuralLoad load, bool global, bool projected, IfcStructuralCurveActivityTypeEnum type, List<int> genData)
			: base(group, load?.Name, member, load, global, genData)
		{
			ProjectedOrTrue = projected ? IfcProjectedOrTrueLengthEnum.PROJECTED_LENGTH : IfcProjectedOrTrueLengthEnum.TRUE_LENGTH; PredefinedType = type;
		}
		internal override string StepClassName(ReleaseVersion release) { return release < ReleaseVersion.IFC4 ? "IFCSTRUCTURALLINEARACTION" : base.StepClassName(release); }
	}
	[Step("PredefinedType,ActionType,ActionSource,Coefficient,Purpose")]
	public class IfcStructuralLoadGroup : IfcGroup
	{
		public IfcLoadGroupTypeEnum PredefinedType = IfcLoadGroupTypeEnum.LOAD_GROUP;
		public IfcActionTypeEnum ActionType = IfcActionTypeEnum.NOTDEFINED;
		public IfcActionSourceTypeEnum ActionSource = IfcActionSourceTypeEnum.NOTDEFINED;
		public double Coefficient = double.NaN;
		public string Purpose;
		internal IfcStructuralLoadGroup() { }
		public IfcStructuralLoadGroup(IfcStructuralAnalysisModel sm, string name, IfcLoadGroupTypeEnum type, List<int> genData) : base(sm.mModel, name, genData) { PredefinedType = type; sm.LoadedBy.Add(this); }
	}
	[Step("SelfWeightCoefficients@4")]
	public class IfcStructuralLoadCase : IfcStructuralLoadGroup
	{
		public double[] SelfWeightCoefficients;
		internal IfcStructuralLoadCase() { }
		/// <summary>A load case; a zero self weight vector leaves the coefficients unset.</summary>
		public IfcStructuralLoadCase(IfcStructuralAnalysisModel sm, string name, IfcActionTypeEnum action, IfcActionSourceTypeEnum source, double coefficient, string purpose, Vector3d selfWeight, List<int> genData)
			: base(sm, name, IfcLoadGroupTypeEnum.LOAD_CASE, genData)
		{
			ActionType = action; ActionSource = source; Coefficient = coefficient; Purpose = string.IsNullOrEmpty(purpose) ? null : purpose;
			if (selfWeight.IsValid && selfWeight.Length > 0) SelfWeightCoefficients = new[] { selfWeight.X, selfWeight.Y, selfWeight.Z };
		}
		/// <summary>IFC2x3 has no load case entity: a load group of type LOAD_CASE.</summary>
		public override string KeyWord { get { return mModel != null && mModel.schema == Schema.IFC2x3 ? "IFCSTRUCTURALLOADGROUP" : base.KeyWord; } }
		public void addPointLoad(string name, List<IfcStructuralPointConnection> points, IfcStructuralLoadSingleForce load, bool global, List<int> genData)
		{
			foreach (var p in points.Where(x => x != null)) new IfcStructuralPointAction(this, name, p, load, global, genData);
		}
		public void addLinearLoad(string name, List<IfcStructuralCurveMember> members, IfcStructuralLoadLinearForce load, bool global, bool projected, List<int> genData)
		{
			addCurveActions(name, members, load, global, projected, IfcStructuralCurveActivityTypeEnum.CONST, genData);
		}
		public void addCurveActions(string name, List<IfcStructuralCurveMember> members, IfcStructuralLoad load, bool global, bool projected, IfcStructuralCurveActivityTypeEnum type, List<int> genData)
		{
			foreach (var m in members.Where(x => x != null)) new IfcStructuralCurveAction(this, m, load, global, projected, type, genData) { mName = string.IsNullOrEmpty(name) ? null : name };
		}
		public void AddStructuralActivity(string name, List<IfcStructuralCurveMember> members, IfcStructuralLoadLinearForce load, bool global, bool projected, IfcStructuralCurveActivityTypeEnum type, List<int> genData)
		{
			addCurveActions(name, members, load, global, projected, type, genData);
		}
	}
}
