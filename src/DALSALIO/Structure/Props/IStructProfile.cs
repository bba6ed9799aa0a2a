namespace ZenviNia.Structure.Props
{
    /// <summary>
    /// The shape of a cross section; sizes are in metres.
    /// </summary>
    public interface IStructProfile { }
}
