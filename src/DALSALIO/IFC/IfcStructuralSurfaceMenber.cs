/*
 * Holds analysis parameters for surface members: per-edge conditions mirroring the curve member
 * end parameters, plus a surface type, mesh setting, membrane flag and wall info.
 */
using System.Collections.Generic;
using Rhino.Geometry;
using ZenviNia;
using ZenviNia.Structure;

namespace ZenviNia.IFC
{
    /// <summary>
    /// Per-edge counterpart of the curve end parameters: condition, released condition,
    /// eccentricity and its placement.
    /// </summary>
    public class StructuralSurfaceMemberEdgeParams
    {
        internal IfcBoundaryCondition mBoundaryCondition;
        internal IfcStructuralConnectionCondition mReleased;
        internal double mEccentricity;
        internal IfcAxis2Placement3D mEccentricityPlacement;
        internal StructuralSurfaceMemberEdgeParams() { }
        internal StructuralSurfaceMemberEdgeParams(IfcBoundaryCondition bc, IfcStructuralConnectionCondition released, double eccentricity, IfcAxis2Placement3D ecc){
            mBoundaryCondition = bc; mReleased = released; mEccentricity = eccentricity; mEccentricityPlacement = ecc;
        }
    }

    public class StructuralSurfaceMemberParams
    {
        internal IfcStructuralSurfaceTypeEnum mSurfaceType = IfcStructuralSurfaceTypeEnum.NOTDEFINED;
        /// <summary>
        /// Starts as an empty list. The full constructor stores the caller's list itself instead of
        /// copying it, so a null argument leaves this field null.
        /// </summary>
        internal List<StructuralSurfaceMemberEdgeParams> mEdgeParams = new List<StructuralSurfaceMemberEdgeParams>();
        internal int mMesh = 1;
        internal bool mMembrane = true;
        internal WallInfo mWall;
        internal StructuralSurfaceMemberParams() { }
        internal StructuralSurfaceMemberParams(IfcStructuralSurfaceTypeEnum st, bool membrane, List<StructuralSurfaceMemberEdgeParams> lsep, int mesh, WallInfo wal_i)
        {
            mSurfaceType = st; mMembrane = membrane; mMesh = mesh;
            mEdgeParams = lsep;
            mWall = wal_i;
        }
    }
}
