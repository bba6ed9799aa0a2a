using ZenviNia.IFC;

using ZenviNia.Structure.StructLists;
using Rhino.Geometry;
using ZenviNia.GGRhino;
using ETABSv1;

namespace ZenviNia.Structure.StructLoads
{
	/// <summary>
	/// A load applied to one object (node, frame or area) by its id; the id is also the load's
	/// list text, so the list-based members see the same object.
	/// </summary>
	public partial class StructLoad
	{
		internal int mAppliedTo;

		protected StructLoad(int appliedTo, int caseID, double load) : this(appliedTo.ToString(), caseID, load)
		{
			mAppliedTo = appliedTo;
		}

		/// <summary>
		/// The load pattern of the load in its model.
		/// </summary>
		internal StructLoadCase getLoadCase()
		{
			return ProjectContext?.ModelRegistry.LoadPatterns[mCaseId];
		}

		/// <summary>
		/// The load value times factor (a unit's factor from model units).
		/// </summary>
		internal double getLoad(double factor)
		{
			return mLoad * factor;
		}

		/// <summary>
		/// Load types exported to the exchange model override this; others add nothing.
		/// </summary>
		internal virtual void ApplyToIfcModel(Ifc.IfcStructuralAnalysisModel model, Ifc.IfcStructuralLoadCase lc)
		{
		}

		/// <summary>
		/// True when the record starts with keyword and has at least count fields: keyword (with
		/// its text id), name, list, case and the values.
		/// </summary>
		internal static bool isRecord(string[] fields, string keyword, int count)
		{
			return fields != null && fields.Length >= count && string.Compare(TextTools.getKeyWord(fields[0]), keyword, true) == 0;
		}

		/// <summary>
		/// Calls set with the name of each listed object of the load's element type and the name of
		/// the load's pattern; false when the pattern or an object is missing or a call fails.
		/// </summary>
		internal bool applyToEach(System.Func<string, string, int> set)
		{
			ModelData d = ProjectContext.ModelRegistry;
			SAP.SAPLoadPattern lp = d.LoadPatterns[mCaseId];
			StructListType type = getElementType();
			System.Collections.Generic.List<int> ids = getIDs(type);
			if (lp == null || ids == null)
				return false;
			bool ok = true;
			foreach (int id in ids)
			{
				StructObj o = type == StructListType.NODE ? d.Nodes[id] : type == StructListType.AREA ? d.Areas[id] : (StructObj)d.Elements2[id];
				ok &= o != null && set(o.Name, lp.Name) == 0;
			}
			return ok;
		}
	}

	/// <summary>
	/// This is data transfer form from sap2000
	/// </summary>
	public class Result
	{
		internal bool mDisplacements;
		internal bool mVelocities;
		internal bool mAccelerations; 
		internal bool mReactions;
		internal bool mConstraints;
		internal bool mMass;
		internal bool mElementDisplacements;
		internal bool mForcesAndMoments; 
		internal bool mN2DforcesNQAndMoments;
		internal bool mS2DStresses;
		internal bool mUStrainEnergy;

		/// <summary>
		/// Constructor
		/// </summary>
		public Result()
		{
			mDisplacements = true;
			mVelocities = false;
			mAccelerations = false;
			mReactions = true;
			mConstraints = true;
			mMass = false;
			mElementDisplacements = true;
			mForcesAndMoments = true;
			mN2DforcesNQAndMoments = true;
			mS2DStresses = true;
			mUStrainEnergy = true;
		}

		/// <summary>
		/// Result class initialize
		/// </summary>
		public Result(bool displacements, bool Velocities, bool Accelerations, bool Reactions, bool Constraints, bool Mass, bool ElementDisplacements, bool ForcesAndMoments, bool NDforcesNQAndMoments, bool S2DStresses, bool UStrainEnergy) 
		{
			mDisplacements = displacements;
			mVelocities = Velocities;
			mAccelerations = Accelerations; 
			mReactions = Reactions;
			mConstraints = Constraints;
			mMass = Mass;
			mElementDisplacements = ElementDisplacements;
			mForcesAndMoments = ForcesAndMoments; 
			mN2DforcesNQAndMoments = NDforcesNQAndMoments;
			mS2DStresses = S2DStresses;
			mUStrainEnergy = UStrainEnergy;
		}
		/// <summary>
		/// Parsing data to string
		/// </summary>
		public override string ToString()
		{
			// Each selected item ends with a space, so the result has a trailing space. With all
			// flags off it is an empty string.
			return (mDisplacements ? "Displacements " : "") +
				(mVelocities ? "Velocities " : "") +
				(mAccelerations ? "Accelerations " : "") +
				(mReactions ? "Reactions " : "") +
				(mConstraints ? "Constraints " : "") +
				(mMass ? "Mass " : "") +
				(mElementDisplacements ? "ElementDisplacements " : "") +
				(mForcesAndMoments ? "ForcesAndMoments " : "") +
				(mN2DforcesNQAndMoments ? "2DFramesNQs2DForcesAndMoments " : "") +
				(mS2DStresses ? "2DLinksSolidsShellsStresses " : "") +
				(mUStrainEnergy ? "UserDefinedStrainEnergy " : "");
		}
	}

	/// <summary>
	/// Loads direction enumerator
	/// </summary>
	public struct StructLoadDirection
	{
		public AxisReference mDefinedBy; 
		public DIRECTION mDir;
		public StructLoadDirection(AxisReference reference, DIRECTION axis)
		{
			mDefinedBy = reference;
			mDir = axis;
		}
	}
}
