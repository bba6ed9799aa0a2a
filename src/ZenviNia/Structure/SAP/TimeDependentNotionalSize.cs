namespace ZenviNia.Structure.SAP
{
    /// <summary>
    /// Notional size of a section for the time-dependent (creep and shrinkage) properties of its
    /// concrete.
    /// </summary>
    public abstract class TimeDependentNotionalSize
    {
    }
}
