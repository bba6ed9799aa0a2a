namespace ZenviNia.Structure
{
    /// <summary>
    /// A node of the model; Point is in CAD units.
    /// </summary>
    public interface IStructNode : IStructObj
    {
        int ID { get; }
        string Name { get; }
        Rhino.Geometry.Point3d Point { get; }
        StructNodeRestraint Restraint { get; }
    }
}
