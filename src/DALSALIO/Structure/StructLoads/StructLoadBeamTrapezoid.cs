using System;

namespace ZenviNia.Structure.StructLoads
{
    /// <summary>
    /// A load on frames varying linearly from mLoad at mPos1 to mLoad2 at mPos2; negative positions
    /// are shares of the length (-0.5 is the middle), others distances.
    /// </summary>
    public class StructLoadBeamTrapezoid : StructLoadDist
    {
        internal double mPos1, mPos2, mLoad2;

        internal StructLoadBeamTrapezoid(string list, int caseID, AxisReference axis, bool projected, DIRECTION dir, double pos1, double load1, double pos2, double load2)
            : base(list, caseID, axis, projected, dir, load1)
        {
            mPos1 = pos1;
            mPos2 = pos2;
            mLoad2 = load2;
        }

        /// <summary>
        /// The same load on one frame.
        /// </summary>
        internal StructLoadBeamTrapezoid(int caseID, int elem, AxisReference axis, bool projected, DIRECTION dir, double pos1, double load1, double pos2, double load2)
            : this(elem.ToString(), caseID, axis, projected, dir, pos1, load1, pos2, load2)
        {
            mAppliedTo = elem;
        }

        /// <summary>
        /// LOAD_BEAM_TRAPEZOID, name, list, case, axis, projected (YES/NO), direction, position 1,
        /// value 1, position 2, value 2; null for another record.
        /// </summary>
        internal static StructLoadBeamTrapezoid parseFields(string[] f)
        {
            if (!isRecord(f, "LOAD_BEAM_TRAPEZOID", 11))
                return null;
            return new StructLoadBeamTrapezoid(f[2], int.Parse(f[3]), (AxisReference)Enum.Parse(typeof(AxisReference), f[4]), (ACCEPT)Enum.Parse(typeof(ACCEPT), f[5]) == ACCEPT.YES,
                (DIRECTION)Enum.Parse(typeof(DIRECTION), f[6]), double.Parse(f[7], ggBasic.ni), double.Parse(f[8], ggBasic.ni), double.Parse(f[9], ggBasic.ni), double.Parse(f[10], ggBasic.ni))
            { mSID = TextTools.parseSID(f[0]), Name = f[1] };
        }

        /// <summary>
        /// Shares of the length go as relative distances, distances scale by lenFactor; values
        /// scale as for a uniform load.
        /// </summary>
        internal override bool AddToModel(ETABSv1.cSapModel model, double lenFactor, double forceFactor)
        {
            int dir = getDirCode(out int type, out string csys);
            bool rel = mPos1 < 0 || mPos2 < 0;
            double d1 = rel ? -mPos1 : mPos1 * lenFactor, d2 = rel ? -mPos2 : mPos2 * lenFactor, f = forceFactor / (type == 1 ? lenFactor : 1);
            return applyToEach((name, pattern) => model.FrameObj.SetLoadDistributed(name, pattern, type, dir, d1, d2, mLoad * f, mLoad2 * f, csys, rel, false, StructObj.DefaultItemType));
        }
    }
}
