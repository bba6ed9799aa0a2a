namespace ZenviNia.Structure.SAP
{
    /// <summary>
    /// Notional size worked out from the section, times a scale.
    /// </summary>
    public class TimeDependentNotionalSizeAutoScale : TimeDependentNotionalSize
    {
        internal double mScale;

        public TimeDependentNotionalSizeAutoScale(int scale) { mScale = scale; }
    }
}
