namespace ZenviNia.Structure.StructLoads
{
    /// <summary>
    /// A load acting in a direction.
    /// </summary>
    public interface IStructLoadDirected { }
}
