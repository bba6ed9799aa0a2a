namespace ZenviNia.GH.Structure
{
    /// <summary>
    /// Marks the components that split a model object into its parts.
    /// </summary>
    public interface valroLixDecomposeComponent { }
}
