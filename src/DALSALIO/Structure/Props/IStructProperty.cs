namespace ZenviNia.Structure.Props
{
    /// <summary>
    /// A section or area property, with the name of its material.
    /// </summary>
    public interface IStructProperty : IStructObj
    {
        int ID { get; }
        string Name { get; }
        string Material { get; }
        System.Guid Guid { get; }
    }
}
