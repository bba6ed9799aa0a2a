namespace ZenviNia.Structure.Props
{
    /// <summary>
    /// A frame section: its definition text and its geometry.
    /// </summary>
    public interface IStructCrossSectProfile : IStructProperty
    {
        string Def { get; }
        IStructCrossSectGeom Geometry { get; }
    }
}
