using Rhino.Geometry;

namespace ZenviNia.Structure.Props
{
    /// <summary>
    /// Drawing options of a section, read from keywords in its name (StructPropSec.initSection):
    /// a direction vector, end extensions, taper runs and mitres, the extrapolation factor of a
    /// tapered block, and whether a solid is drawn at all.
    /// </summary>
    internal class StructSectOptions
    {
        /// <summary>
        /// mUseVector: a direction mVector is given; mVectorAuto: it was given without the marker.
        /// </summary>
        internal bool mUseVector, mVectorAuto = true;
        internal Vector3d mVector;
        /// <summary>
        /// Extensions of the drawn solid beyond the start and end nodes, in metres.
        /// </summary>
        internal double mExtendStart, mExtendEnd;
        /// <summary>
        /// Scale of the ends of a tapered block (1: uniform).
        /// </summary>
        internal double mExtrapolate = 1.0;
        /// <summary>
        /// mNoJoin, mNoRun: kept out of joined and tapered runs; mTaper: may continue a taper run;
        /// mMitreStart, mMitreEnd: mitred ends; mSolid: a solid is drawn.
        /// </summary>
        internal bool mNoJoin, mTaper, mMitreStart, mMitreEnd, mNoRun, mSolid = true;
    }
}
