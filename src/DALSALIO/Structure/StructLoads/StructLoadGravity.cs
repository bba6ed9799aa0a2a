using Rhino.Geometry;

namespace ZenviNia.Structure.StructLoads
{
    /// <summary>
    /// Self weight of the listed elements times the factors along X, Y and Z.
    /// </summary>
    public class StructLoadGravity : StructLoad
    {
        internal Vector3d mFactors;

        internal StructLoadGravity(string list, int caseID, Vector3d factors) : base(list, caseID, factors.Length)
        {
            mFactors = factors;
        }

        /// <summary>
        /// LOAD_GRAVITY, name, list, case, factor X, Y, Z; null for another record.
        /// </summary>
        internal static StructLoadGravity parseFields(string[] fields)
        {
            if (!isRecord(fields, "LOAD_GRAVITY", 7))
                return null;
            Vector3d g = new Vector3d(double.Parse(fields[4], ggBasic.ni), double.Parse(fields[5], ggBasic.ni), double.Parse(fields[6], ggBasic.ni));
            return new StructLoadGravity(fields[2], int.Parse(fields[3]), g) { mSID = TextTools.parseSID(fields[0]), Name = fields[1] };
        }
    }
}
