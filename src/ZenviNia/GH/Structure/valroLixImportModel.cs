namespace ZenviNia.GH.Structure
{
    /// <summary>
    /// Marks the components that read a whole model in from the analysis program or its file.
    /// </summary>
    public interface valroLixImportModel { }
}
