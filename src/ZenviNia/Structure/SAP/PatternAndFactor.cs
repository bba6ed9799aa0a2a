namespace ZenviNia.Structure.SAP
{
    /// <summary>
    /// A load pattern (by id) of a load case and the factor it is applied with.
    /// </summary>
    public class PatternAndFactor
    {
        internal int Pattern;
        internal double mScaleFactor;

        public PatternAndFactor(int pattern, double scaleFactor)
        {
            Pattern = pattern;
            mScaleFactor = scaleFactor;
        }
    }
}
