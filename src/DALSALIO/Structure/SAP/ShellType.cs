namespace ZenviNia.Structure.SAP
{
    /// <summary>
    /// Behaviour of a shell property, in the analysis program's order (its codes start at 1).
    /// </summary>
    public enum ShellType { ShellThin, ShellThick, Membrane, PlateThin, PlateThick, Layered }
}
