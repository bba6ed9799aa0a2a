namespace ZenviNia.Structure.Props
{
    /// <summary>
    /// A circular hollow section of diameter d and wall t.
    /// </summary>
    public interface IStructCHSProfile : IStructProfile
    {
        double d { get; }
        double t { get; }
    }
}
