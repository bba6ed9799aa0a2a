namespace ZenviNia.Structure.StructLoads
{
    /// <summary>
    /// A load acting at a point.
    /// </summary>
    public interface IStructPointLoad { }
}
