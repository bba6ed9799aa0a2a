namespace ZenviNia.Structure
{
    /// <summary>
    /// The model of the active document.
    /// </summary>
    internal static class DocModel
    {
        static StructureAnalysisModel sCurrent;

        /// <summary>
        /// Made on first use; set it to switch models.
        /// </summary>
        internal static StructureAnalysisModel Current
        {
            get { return sCurrent ?? (sCurrent = new StructureAnalysisModel()); }
            set { sCurrent = value; }
        }
    }
}
