namespace ZenviNia.Structure.StructLoads
{
    /// <summary>
    /// A pressure normal to the listed 2D elements.
    /// </summary>
    public class StructLoad2DPressure : StructLoad
    {
        internal StructLoad2DPressure(string list, int caseID, double pressure) : base(list, caseID, pressure) { }

        /// <summary>
        /// LOAD_2D_PRESSURE, name, list, case, pressure; null for another record.
        /// </summary>
        internal static StructLoad2DPressure parseFields(string[] f)
        {
            if (!isRecord(f, "LOAD_2D_PRESSURE", 5))
                return null;
            return new StructLoad2DPressure(f[2], int.Parse(f[3]), double.Parse(f[4], ggBasic.ni)) { mSID = TextTools.parseSID(f[0]), Name = f[1] };
        }
    }
}
