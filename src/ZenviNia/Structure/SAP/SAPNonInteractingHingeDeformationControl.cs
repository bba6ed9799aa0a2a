using System.Collections.Generic;
using Rhino.Geometry;

namespace ZenviNia.Structure.SAP
{
    /// <summary>
    /// A deformation-controlled hinge: its force-deformation curve by point (A, B, C ... and -B,
    /// -C ... on the negative side; X the deformation, Y the force), the scale factors or yield
    /// values the curve is given in, the hinge length, the acceptance criteria (immediate
    /// occupancy, life safety, collapse prevention) and the hysteresis type.
    /// </summary>
    public class SAPNonInteractingHingeDeformationControl
    {
        public enum FDTYPE { Force_Displacement, Moment_Rotation }

        internal Dictionary<string, Point2d> Points = new Dictionary<string, Point2d>();
        internal bool mIsSymetric, mUseYieldForce, mUseYieldDisplacement, mCarryCapacityIsExtrapolated, mTypeIsCurvatureOrStrain, mRelativeLength;
        internal double mFDPosForSF = 1, mFDPosDisSF = 1, mFDNegForSF = 1, mFDNegDisSF = 1, mHingeLength;
        internal double mImmediateOccupancyPos, mLifeSafetyPos, mCollapsePreventionPos, mImmediateOccupancyNeg, mLifeSafetyNeg, mCollapsePreventionNeg;
        internal string mHyteresisType = "Isotropic";

        /// <summary>
        /// Force against displacement for the axial and shear hinges, moment against rotation for
        /// the others.
        /// </summary>
        internal FDTYPE GetFDType(SAPHingeNonInteracting.DOFTYPE dof)
        {
            return dof <= SAPHingeNonInteracting.DOFTYPE.Shear_V3 ? FDTYPE.Force_Displacement : FDTYPE.Moment_Rotation;
        }
    }
}
