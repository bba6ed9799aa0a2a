namespace ZenviNia.Structure.Elements
{
    /// <summary>
    /// A frame element; Curve is its centre line in CAD units.
    /// </summary>
    public interface IStructBeam : IStructElement
    {
        string Name { get; }
        System.Guid Guid { get; }
        Rhino.Geometry.Curve Curve { get; }
        string AnalysisSection { get; }
        Rhino.Geometry.Plane OrientationPlane();
    }
}
