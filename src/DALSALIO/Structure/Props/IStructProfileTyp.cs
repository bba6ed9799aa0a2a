namespace ZenviNia.Structure.Props
{
    /// <summary>
    /// A profile with a depth h and a width b.
    /// </summary>
    public interface IStructProfileTyp : IStructProfile
    {
        double h { get; }
        double b { get; }
    }
}
