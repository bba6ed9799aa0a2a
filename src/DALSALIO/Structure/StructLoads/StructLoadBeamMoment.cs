using System;

namespace ZenviNia.Structure.StructLoads
{
    /// <summary>
    /// A concentrated moment on frames at mPos about the direction's axis.
    /// </summary>
    public class StructLoadBeamMoment : StructLoadDist
    {
        internal double mPos;

        internal StructLoadBeamMoment(string list, int caseID, AxisReference axis, bool projected, DIRECTION dir, double pos, double load)
            : base(list, caseID, axis, projected, dir, load)
        {
            mPos = pos;
        }

        /// <summary>
        /// LOAD_BEAM_MOMENT, name, list, case, axis, projected (YES/NO), direction, position, value;
        /// null for another record.
        /// </summary>
        internal static StructLoadBeamMoment parseFields(string[] f)
        {
            if (!isRecord(f, "LOAD_BEAM_MOMENT", 9))
                return null;
            return new StructLoadBeamMoment(f[2], int.Parse(f[3]), (AxisReference)Enum.Parse(typeof(AxisReference), f[4]), (ACCEPT)Enum.Parse(typeof(ACCEPT), f[5]) == ACCEPT.YES,
                (DIRECTION)Enum.Parse(typeof(DIRECTION), f[6]), double.Parse(f[7], ggBasic.ni), double.Parse(f[8], ggBasic.ni))
            { mSID = TextTools.parseSID(f[0]), Name = f[1] };
        }
    }
}
