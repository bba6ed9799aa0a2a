namespace ZenviNia.Structure.StructLoads
{
    /// <summary>
    /// A face load varying over the face: mLoad at the first corner and mLoad2 to mLoad4 at the
    /// others (a three-cornered face has no fourth value).
    /// </summary>
    public class StructLoad2DFaceLocal : StructLoad2DFace
    {
        internal double mLoad2, mLoad3, mLoad4;

        internal StructLoad2DFaceLocal(string list, int caseID, AxisReference axisRef, bool projected, AXIS dir, double load1, double load2, double load3, double load4)
            : base(list, caseID, axisRef, projected, dir, load1)
        {
            mLoad2 = load2;
            mLoad3 = load3;
            mLoad4 = load4;
        }

        /// <summary>
        /// The face record with the general marker in place of the constant one and the three
        /// further values appended, as parseFields reads it.
        /// </summary>
        public override string ToString()
        {
            string sep = StringTable.Get(8327);
            return base.ToString().Replace(StringTable.Get(10030), sep + StringTable.Get(10023) + sep) + sep + mLoad2.ToString(ggBasic.ni) + sep + mLoad3.ToString(ggBasic.ni) + sep + mLoad4.ToString(ggBasic.ni);
        }
    }
}
