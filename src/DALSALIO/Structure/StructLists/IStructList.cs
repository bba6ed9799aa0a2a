namespace ZenviNia.Structure.StructLists
{
    /// <summary>
    /// A named list (group) of model objects.
    /// </summary>
    public interface IStructList : IStructObj
    {
        int ID { get; }
        string Name { get; }
        string Def { get; }
        StructListType Type { get; }
    }
}
