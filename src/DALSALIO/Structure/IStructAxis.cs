namespace ZenviNia.Structure
{
    /// <summary>
    /// A local coordinate system of the model.
    /// </summary>
    public interface IStructAxis : IStructObj
    {
        string Name { get; }
    }
}
