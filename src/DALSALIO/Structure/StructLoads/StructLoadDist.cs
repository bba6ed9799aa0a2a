/*
 * Base for loads that act along a direction. It stores the direction, the axis reference with an
 * optional axis ID, and the projected and average flags, and turns them into the analysis
 * program's direction and type codes. Each constructor chains to one private constructor that sets
 * direction and projection, then sets the axis reference.
 */
namespace ZenviNia.Structure.StructLoads
{
    using ZenviNia.Structure;
    using Rhino.Geometry;
    using System.Runtime.CompilerServices;

    public class StructLoadDist : StructLoad, IStructLoadDirected
    {
        internal DIRECTION mDirection;
        internal AxisReference mAxisRef;
        internal int mAxisID;
        internal bool mProjected;
        internal bool mAverage;

        /// <summary>
        /// Keywords match without regard to case, and an integer gives AXIS with its value in
        /// axisID: "3" gives AXIS and 3. Any other text gives GLOBAL, and in that case TryParse has
        /// set axisID to 0.
        /// </summary>
        internal static AxisReference parseAxisRef(string str, ref int axisID)
        {
            if (string.Compare(str, "GLOBAL", true) == 0)
            {
                return AxisReference.GLOBAL;
            }
            if (string.Compare(str, "LOCAL", true) == 0)
            {
                return AxisReference.LOCAL;
            }
            if (string.Compare(str, "ELEM", true) == 0)
            {
                return AxisReference.ELEMENT;
            }
            if (int.TryParse(str, out axisID))
            {
                return AxisReference.AXIS;
            }
            return AxisReference.GLOBAL;
        }

        public StructLoadDist()
        {
        }

        /// <summary>
        /// The analysis program's load direction: local 1-3, global 4-6, projected 7-9, gravity 10
        /// (projected 11); type is 1 for a force, 2 for a moment (XX, YY, ZZ).
        /// </summary>
        internal int getDirCode(out int type, out string csys)
        {
            type = mDirection >= DIRECTION.XX && mDirection <= DIRECTION.ZZ ? 2 : 1;
            // Only LOCAL names the local system; every other reference, including AXIS and
            // ELEMENT, is sent as global.
            csys = mAxisRef == AxisReference.LOCAL ? "Local" : "Global";
            if (mDirection == DIRECTION.GZ)
                return mProjected ? 11 : 10;
            // GZ is handled above, before this formula. The local offset takes precedence over
            // projection, so a projected load on local axes keeps the local codes. Because of the
            // modulo, the enum's order within each group of three decides the axis.
            return (int)mDirection % 3 + (mAxisRef == AxisReference.LOCAL ? 1 : mProjected ? 7 : 4);
        }

        /// <summary>
        /// The copy carries over the axis ID and the average flag.
        /// </summary>
        protected StructLoadDist(StructLoadDist ld) : base(ld)
        {
            this.mDirection = ld.mDirection;
            this.mAxisRef = ld.mAxisRef;
            this.mAxisID = ld.mAxisID;
            this.mProjected = ld.mProjected;
            this.mAverage = ld.mAverage;
        }

        /// <summary>
        /// Used for a numbered axis; this constructor and the other non-copy constructors leave
        /// mAverage false.
        /// </summary>
        protected StructLoadDist(string list, int caseID, int axis, bool projected, DIRECTION dir, double load) : this(list, caseID, projected, dir, load)
        {
            this.mAxisRef = AxisReference.AXIS;
            this.mAxisID = axis;
        }

        protected StructLoadDist(string list, int caseID, AxisReference axisref, bool projected, DIRECTION dir, double load) : this(list, caseID, projected, dir, load)
        {
            this.mAxisRef = axisref;
        }

        private StructLoadDist(string list, int caseID, bool projected, DIRECTION dir, double load) : base(list, caseID, load)
        {
            this.mDirection = dir;
            this.mProjected = projected;
        }
    }
}
