namespace ZenviNia.Structure
{
    /// <summary>
    /// A model passed between components: the bake options it is written with (DocumentPath: its
    /// analysis program file) and whether that file already exists (read from it, so it is
    /// updated rather than made anew).
    /// </summary>
    public class StructModelContainer
    {
        internal bool mExisting;
        internal StructureAnalysisModel.BakeOptions mOptions;

        public StructModelContainer(bool existing, StructureAnalysisModel.BakeOptions options)
        {
            mExisting = existing;
            mOptions = options;
        }
    }
}
