using ZenviNia.IFC;

using ZenviNia.Structure.StructLists;
using Rhino.Geometry;
using ZenviNia.GGRhino;
using ETABSv1;

namespace ZenviNia.Structure.StructLoads
{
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
