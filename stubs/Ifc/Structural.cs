// Stands in for part of the maker's IFC/STEP library: the structural analysis model, its items
// (curve members, point connections, boundary conditions), load groups and cases, planar loads and
// surface actions, and the relationships connecting them.
using System.Collections.Generic;
using System.Linq;
using Rhino.Geometry;
using ZenviNia.STEP;

namespace ZenviNia.Ifc
{
	public enum IfcAnalysisModelTypeEnum { IN_PLANE_LOADING_2D, OUT_PLANE_LOADING_2D, LOADING_3D, USERDEFINED, NOTDEFINED }
	public enum IfcStructuralCurveMemberTypeEnum { RIGID_JOINED_MEMBER, PIN_JOINED_MEMBER, CABLE, TENSION_MEMBER, COMPRESSION_MEMBER, USERDEFINED, NOTDEFINED }
	public enum IfcStructuralSurfaceMemberTypeEnum { BENDING_ELEMENT, MEMBRANE_ELEMENT, SHELL, USERDEFINED, NOTDEFINED }
	public enum IfcLoadGroupTypeEnum { LOAD_GROUP, LOAD_CASE, LOAD_COMBINATION, USERDEFINED, NOTDEFINED }
	public enum IfcActionTypeEnum { PERMANENT_G, VARIABLE_Q, EXTRAORDINARY_A, USERDEFINED, NOTDEFINED }
	public enum IfcActionSourceTypeEnum { DEAD_LOAD_G, COMPLETION_G1, LIVE_LOAD_Q, SNOW_S, WIND_W, PRESTRESSING_P, SETTLEMENT_U, TEMPERATURE_T, EARTHQUAKE_E, FIRE, IMPULSE, IMPACT, TRANSPORT, ERECTION, PROPPING, SYSTEM_IMPERFECTION, SHRINKAGE, CREEP, LACK_OF_FIT, BUOYANCY, ICE, CURRENT, WAVE, RAIN, BRAKES, USERDEFINED, NOTDEFINED }
	public enum IfcGlobalOrLocalEnum { GLOBAL_COORDS, LOCAL_COORDS }
	public enum IfcProjectedOrTrueLengthEnum { PROJECTED_LENGTH, TRUE_LENGTH }
	public enum IfcStructuralSurfaceActivityTypeEnum { CONST, BILINEAR, DISCRETE, ISOCONTOUR, USERDEFINED, NOTDEFINED }

	[Step("PredefinedType,OrientationOf2DPlane,LoadedBy,HasResults,SharedPlacement@4")]
	public class IfcStructuralAnalysisModel : IfcSystem
	{
		public IfcAnalysisModelTypeEnum PredefinedType = IfcAnalysisModelTypeEnum.NOTDEFINED;
		public IfcAxis2Placement3D OrientationOf2DPlane;
		public List<IfcStructuralLoadGroup> LoadedBy = new List<IfcStructuralLoadGroup>();
		public List<BaseClassIfc> HasResults = new List<BaseClassIfc>();
		/// <summary>The placement of every item of the model (the building's).</summary>
		public IfcObjectPlacement SharedPlacement;
		/// <summary>The surface members made for this model.</summary>
		public List<IfcStructuralMember> mSurfaceMembers = new List<IfcStructuralMember>();
		public class ConvertFromIfcOptions { }
		internal IfcStructuralAnalysisModel() { }
		/// <summary>A model serving the building; its items share the building's placement.</summary>
		public IfcStructuralAnalysisModel(IfcSpatialElement building, string name, IfcAnalysisModelTypeEnum type) : base(building.mDays, name)
		{
			PredefinedType = type;
			SharedPlacement = new IfcLocalPlacement(building.ObjectPlacement, mDays.Factory.XYPlanePlacement);
			new IfcRelServicesBuildings(this, building);
		}
		internal override void Relink()
		{
			mSurfaceMembers = mDays.Entities.OfType<IfcRelAssignsToGroup>().Where(r => r.RelatingGroup == this).SelectMany(r => r.RelatedObjects)
				.OfType<IfcStructuralMember>().Where(m => !(m is IfcStructuralCurveMember)).ToList();
		}
	}

	[Step]
	public abstract class IfcStructuralItem : IfcProduct
	{
		/// <summary>The plug-in's id of the item (not written).</summary>
		public int ID;
		public List<IfcRelConnectsStructuralActivity> AssignedStructuralActivity = new List<IfcRelConnectsStructuralActivity>();
		protected IfcStructuralItem() { }
		protected IfcStructuralItem(IfcStructuralAnalysisModel sm, int id) : base(sm.mDays) { ID = id; ObjectPlacement = sm.SharedPlacement; sm.AddRelated(this); }
		protected IfcStructuralItem(DatabaseIfc db, IfcStructuralItem e, DuplicateOptions options) : base(db, e, options) { ID = e.ID; }
		internal IfcTopologyRepresentation Topology(IfcTopologicalRepresentationItem item)
		{
			var r = new IfcTopologyRepresentation(mDays.Factory.SubContext(IfcGeometricRepresentationSubContext.SubContextIdentifier.Axis), item);
			Representation = new IfcProductDefinitionShape(r);
			return r;
		}
	}
	[Step]
	public abstract class IfcStructuralMember : IfcStructuralItem
	{
		public List<IfcRelConnectsStructuralMember> ConnectedBy = new List<IfcRelConnectsStructuralMember>();
		internal List<IfcRelConnectsStructuralElement> mConnectsStructuralElement = new List<IfcRelConnectsStructuralElement>();
		protected IfcStructuralMember() { }
		/// <summary>A member of the model (placed with it) made of the material, which may be null.</summary>
		protected IfcStructuralMember(IfcStructuralAnalysisModel sm, IfcMaterialSelect material, int id) : base(sm, id) { Associate(material); }
		protected IfcStructuralMember(DatabaseIfc db, IfcStructuralMember e, DuplicateOptions options) : base(db, e, options) { if (db == e.mDays) Associate(e.MaterialSelect); }
		public IfcMaterialSelect MaterialSelect { get { return AssociatedMaterial(); } }
		/// <summary>The material itself, or that of the first layer or profile.</summary>
		public IfcMaterial Material
		{
			get
			{
				switch (MaterialSelect)
				{
					case IfcMaterial m: return m;
					case IfcMaterialLayer l: return l.Material;
					case IfcMaterialLayerSet s: return s.MaterialLayers.FirstOrDefault()?.Material;
					case IfcMaterialLayerSetUsage u: return u.ForLayerSet.MaterialLayers.FirstOrDefault()?.Material;
					case IfcMaterialProfile p: return p.Material;
					case IfcMaterialProfileSet ps: return ps.MaterialProfiles.FirstOrDefault()?.Material;
					case IfcMaterialProfileSetUsage pu: return pu.ForProfileSet.MaterialProfiles.FirstOrDefault()?.Material;
				}
				return null;
			}
		}
		/// <summary>The physical element this member stands for.</summary>
		public IfcElement getParent()
		{
			return HasAssignments.OfType<IfcRelAssignsToProduct>().Select(r => r.RelatingProduct).OfType<IfcElement>().FirstOrDefault()
				?? mConnectsStructuralElement.Select(r => r.RelatingElement).FirstOrDefault();
		}
	}
	[Step("PredefinedType,Axis@4")]
	public class IfcStructuralCurveMember : IfcStructuralMember
	{
		public IfcStructuralCurveMemberTypeEnum PredefinedType = IfcStructuralCurveMemberTypeEnum.NOTDEFINED;
		public IfcDirection Axis;
		internal IfcStructuralCurveMember() { }
		/// <summary>A member along an edge from one connection's vertex to the other's, connected to
		/// both; axis is the direction of its local Z axis.</summary>
		public IfcStructuralCurveMember(IfcStructuralAnalysisModel sm, IfcStructuralPointConnection start, IfcStructuralPointConnection end, IfcStructuralCurveMemberTypeEnum type, Vector3d axis, IfcMaterialSelect material, int id) : base(sm, material, id)
		{
			PredefinedType = type;
			Axis = new IfcDirection(mDays, axis.IsValid && axis.Length > 0 ? axis : Vector3d.ZAxis);
			Topology(new IfcEdge(start.GetVertex(), end.GetVertex()));
			new IfcRelConnectsStructuralMember(this, start);
			new IfcRelConnectsStructuralMember(this, end);
		}
	}
	[Step("AppliedCondition")]
	public abstract class IfcStructuralConnection : IfcStructuralItem
	{
		public IfcBoundaryCondition AppliedCondition;
		public List<IfcRelConnectsStructuralMember> ConnectsStructuralMembers = new List<IfcRelConnectsStructuralMember>();
		protected IfcStructuralConnection() { }
		protected IfcStructuralConnection(IfcStructuralAnalysisModel sm, IfcBoundaryCondition condition, int id) : base(sm, id) { AppliedCondition = condition; }
	}
	[Step("ConditionCoordinateSystem@4")]
	public class IfcStructuralPointConnection : IfcStructuralConnection
	{
		public IfcAxis2Placement3D ConditionCoordinateSystem;
		internal IfcStructuralPointConnection() { }
		/// <summary>A connection at the point (its vertex), with its support condition or null.</summary>
		public IfcStructuralPointConnection(IfcStructuralAnalysisModel sm, Point3d point, IfcBoundaryNodeCondition condition, int id) : base(sm, condition, id)
		{
			Topology(new IfcVertexPoint(new IfcCartesianPoint(mDays, point)));
		}
		public IfcVertexPoint GetVertex() { return Representation?.Representations.SelectMany(r => r.Items).OfType<IfcVertexPoint>().FirstOrDefault(); }
	}
	[Step("Name")]
	public abstract class IfcBoundaryCondition : BaseClassIfc
	{
		public string Name;
		protected IfcBoundaryCondition() { }
		protected IfcBoundaryCondition(DatabaseIfc db, string name) : base(db) { Name = name; }
	}
	[Step("TranslationalStiffnessX,TranslationalStiffnessY,TranslationalStiffnessZ,RotationalStiffnessX,RotationalStiffnessY,RotationalStiffnessZ")]
	public class IfcBoundaryNodeCondition : IfcBoundaryCondition
	{
		/// <summary>IFC4: IFCBOOLEAN(.T.) for a fixed direction, IFCBOOLEAN(.F.) for a free one.
		/// IFC2x3 has no boolean form (plain stiffness values): -1. marks a fixed direction, 0. a free one.</summary>
		public object TranslationalStiffnessX, TranslationalStiffnessY, TranslationalStiffnessZ, RotationalStiffnessX, RotationalStiffnessY, RotationalStiffnessZ;
		internal IfcBoundaryNodeCondition() { }
		public IfcBoundaryNodeCondition(DatabaseIfc db, string name, bool x, bool y, bool z, bool rx, bool ry, bool rz) : base(db, name)
		{
			System.Func<bool, bool, object> v = (f, rot) => db.Release < ReleaseVersion.IFC4 ? (object)(f ? -1.0 : 0.0) : new StepTyped("IFCBOOLEAN", f);
			TranslationalStiffnessX = v(x, false); TranslationalStiffnessY = v(y, false); TranslationalStiffnessZ = v(z, false);
			RotationalStiffnessX = v(rx, true); RotationalStiffnessY = v(ry, true); RotationalStiffnessZ = v(rz, true);
		}
	}
	[Step("RelatingStructuralMember,RelatedStructuralConnection,AppliedCondition,AdditionalConditions,SupportedLength,ConditionCoordinateSystem")]
	public class IfcRelConnectsStructuralMember : IfcRelConnects
	{
		public IfcStructuralMember RelatingStructuralMember;
		public IfcStructuralConnection RelatedStructuralConnection;
		public IfcBoundaryCondition AppliedCondition;
		public BaseClassIfc AdditionalConditions;
		public double SupportedLength = double.NaN;
		public IfcAxis2Placement3D ConditionCoordinateSystem;
		internal IfcRelConnectsStructuralMember() { }
		public IfcRelConnectsStructuralMember(IfcStructuralMember member, IfcStructuralConnection connection) : base(member.mDays) { RelatingStructuralMember = member; RelatedStructuralConnection = connection; Relink(); }
		internal override void Relink()
		{
			if (!RelatingStructuralMember.ConnectedBy.Contains(this)) RelatingStructuralMember.ConnectedBy.Add(this);
			if (!RelatedStructuralConnection.ConnectsStructuralMembers.Contains(this)) RelatedStructuralConnection.ConnectsStructuralMembers.Add(this);
		}
	}
	/// <summary>IFC2x3's link of a physical element to its structural member.</summary>
	[Step("RelatingElement,RelatedStructuralMember")]
	public class IfcRelConnectsStructuralElement : IfcRelConnects
	{
		public IfcElement RelatingElement;
		public IfcStructuralMember RelatedStructuralMember;
		internal IfcRelConnectsStructuralElement() { }
		public IfcRelConnectsStructuralElement(IfcElement element, IfcStructuralMember member) : base(element.mDays) { RelatingElement = element; RelatedStructuralMember = member; Relink(); }
		internal override void Relink() { RelatingElement.HasStructuralMember.Add(this); RelatedStructuralMember.mConnectsStructuralElement.Add(this); }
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
		/// <summary>A group of loads the model is loaded by.</summary>
		public IfcStructuralLoadGroup(IfcStructuralAnalysisModel sm, string name, IfcLoadGroupTypeEnum type) : base(sm.mDays, name) { PredefinedType = type; sm.LoadedBy.Add(this); }
		/// <summary>A planar load on each surface member, one action per member, grouped here.</summary>
		public void addStructuralActivity(string name, IEnumerable<IfcStructuralMember> members, IfcStructuralLoadPlanarForce load, bool global, bool projected, List<int> ids)
		{
			foreach (var m in members) ids?.Add(new IfcStructuralSurfaceAction(this, name, m, load, global, projected).mStepId);
		}
	}
	[Step("SelfWeightCoefficients@4")]
	public class IfcStructuralLoadCase : IfcStructuralLoadGroup
	{
		public double[] SelfWeightCoefficients;
		internal IfcStructuralLoadCase() { }
		/// <summary>A load case; a zero self weight vector leaves the coefficients unset.</summary>
		public IfcStructuralLoadCase(IfcStructuralAnalysisModel sm, string name, IfcActionTypeEnum action, IfcActionSourceTypeEnum source, double coefficient, string purpose, Vector3d selfWeight) : base(sm, name, IfcLoadGroupTypeEnum.LOAD_CASE)
		{
			ActionType = action; ActionSource = source; Coefficient = coefficient; Purpose = purpose;
			if (selfWeight.IsValid && selfWeight.Length > 0) SelfWeightCoefficients = new[] { selfWeight.X, selfWeight.Y, selfWeight.Z };
		}
		/// <summary>IFC2x3 has no load case entity: a load group of type LOAD_CASE.</summary>
		internal override string StepClassName(ReleaseVersion release) { return release < ReleaseVersion.IFC4 ? "IFCSTRUCTURALLOADGROUP" : base.StepClassName(release); }
	}
	[Step("AppliedLoad,GlobalOrLocal")]
	public abstract class IfcStructuralActivity : IfcProduct
	{
		public IfcStructuralLoad AppliedLoad;
		public IfcGlobalOrLocalEnum GlobalOrLocal = IfcGlobalOrLocalEnum.GLOBAL_COORDS;
		protected IfcStructuralActivity() { }
		protected IfcStructuralActivity(DatabaseIfc db) : base(db) { }
	}
	[Step("DestabilizingLoad,$@3")]
	public abstract class IfcStructuralAction : IfcStructuralActivity
	{
		public bool? DestabilizingLoad = false;
		protected IfcStructuralAction() { }
		protected IfcStructuralAction(DatabaseIfc db) : base(db) { }
	}
	[Step("ProjectedOrTrue,PredefinedType@4")]
	public class IfcStructuralSurfaceAction : IfcStructuralAction
	{
		public IfcProjectedOrTrueLengthEnum? ProjectedOrTrue;
		public IfcStructuralSurfaceActivityTypeEnum PredefinedType = IfcStructuralSurfaceActivityTypeEnum.CONST;
		internal IfcStructuralSurfaceAction() { }
		/// <summary>A constant load over the whole member, placed with it, in the group.</summary>
		public IfcStructuralSurfaceAction(IfcStructuralLoadGroup group, string name, IfcStructuralMember member, IfcStructuralLoad load, bool global, bool projected) : base(group.mDays)
		{
			Name = name; ObjectPlacement = member.ObjectPlacement; AppliedLoad = load;
			GlobalOrLocal = global ? IfcGlobalOrLocalEnum.GLOBAL_COORDS : IfcGlobalOrLocalEnum.LOCAL_COORDS;
			ProjectedOrTrue = projected ? IfcProjectedOrTrueLengthEnum.PROJECTED_LENGTH : IfcProjectedOrTrueLengthEnum.TRUE_LENGTH;
			group.AddRelated(this);
			new IfcRelConnectsStructuralActivity(member, this);
		}
		/// <summary>IFC2x3 names it IfcStructuralPlanarAction.</summary>
		internal override string StepClassName(ReleaseVersion release) { return release < ReleaseVersion.IFC4 ? "IFCSTRUCTURALPLANARACTION" : base.StepClassName(release); }
	}
	[Step("RelatingElement,RelatedStructuralActivity")]
	public class IfcRelConnectsStructuralActivity : IfcRelConnects
	{
		public IfcStructuralItem RelatingElement;
		public IfcStructuralActivity RelatedStructuralActivity;
		internal IfcRelConnectsStructuralActivity() { }
		public IfcRelConnectsStructuralActivity(IfcStructuralItem item, IfcStructuralActivity activity) : base(item.mDays) { RelatingElement = item; RelatedStructuralActivity = activity; Relink(); }
		internal override void Relink() { if (!RelatingElement.AssignedStructuralActivity.Contains(this)) RelatingElement.AssignedStructuralActivity.Add(this); }
	}
	[Step("Name")]
	public abstract class IfcStructuralLoad : BaseClassIfc
	{
		public string Name;
		protected IfcStructuralLoad() { }
		protected IfcStructuralLoad(DatabaseIfc db) : base(db) { }
	}
	[Step] public abstract class IfcStructuralLoadStatic : IfcStructuralLoad { protected IfcStructuralLoadStatic() { } protected IfcStructuralLoadStatic(DatabaseIfc db) : base(db) { } }
	[Step("PlanarForceX,PlanarForceY,PlanarForceZ")]
	public class IfcStructuralLoadPlanarForce : IfcStructuralLoadStatic
	{
		/// <summary>Force per area; unset components are written as $.</summary>
		public double PlanarForceX = double.NaN, PlanarForceY = double.NaN, PlanarForceZ = double.NaN;
		internal IfcStructuralLoadPlanarForce() { }
		public IfcStructuralLoadPlanarForce(DatabaseIfc db) : base(db) { }
	}
}
