namespace ZenviNia.Structure
{
    /// <summary>
    /// A polygonal area (wall, slab) of the model.
    /// </summary>
    public interface IStructArea : IStructObj { }
}
