namespace ZenviNia.Structure
{
    /// <summary>
    /// Attributes given to the nodes a component creates.
    /// </summary>
    public interface IStructNodeAtts
    {
        string Name { get; }
        StructNodeRestraint Restraint { get; }
        StructNodeSupport SupportStiffness { get; }
        System.Drawing.Color Color { get; }
        int ConstraintAxis { get; }
    }
}
