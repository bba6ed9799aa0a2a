namespace ZenviNia.Structure.Elements
{
    /// <summary>
    /// An element joining nodes, with its property.
    /// </summary>
    public interface IStructElement : IStructObj
    {
        int ID { get; }
        int NodeA { get; }
        int NodeB { get; }
        int PropID { get; }
    }
}
