namespace ZenviNia.Structure
{
    /// <summary>
    /// Any object of the structural model.
    /// </summary>
    public interface IStructObj { }
}
