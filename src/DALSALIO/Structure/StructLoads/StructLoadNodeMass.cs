namespace ZenviNia.Structure.StructLoads
{
    /// <summary>
    /// A mass added at the listed nodes.
    /// </summary>
    public class StructLoadNodeMass : StructLoad
    {
        internal StructLoadNodeMass(string list, int caseID, double mass) : base(list, caseID, mass) { }

        internal override StructLists.StructListType getElementType() => StructLists.StructListType.NODE;

        /// <summary>
        /// LOAD_NODE_MASS, name, list, case, mass; null for another record.
        /// </summary>
        internal static StructLoadNodeMass parseFields(string[] f)
        {
            if (!isRecord(f, "LOAD_NODE_MASS", 5))
                return null;
            return new StructLoadNodeMass(f[2], int.Parse(f[3]), double.Parse(f[4], ggBasic.ni)) { mSID = TextTools.parseSID(f[0]), Name = f[1] };
        }
    }
}
