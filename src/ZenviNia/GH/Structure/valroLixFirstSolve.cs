namespace ZenviNia.GH.Structure
{
    /// <summary>
    /// Marks the components whose objects the model needs before any other (points, sections).
    /// </summary>
    public interface valroLixFirstSolve { }
}
