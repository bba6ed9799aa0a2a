namespace ZenviNia.Structure.Props
{
    /// <summary>
    /// A solid circle of diameter d.
    /// </summary>
    public interface IStructCircProfile : IStructProfile
    {
        double d { get; }
    }
}
