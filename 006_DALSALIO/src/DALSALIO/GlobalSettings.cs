namespace ZenviNia
{
    /// <summary>
    /// Settings of the plug-in session.
    /// </summary>
    internal class GlobalSettings
    {
        internal static GlobalSettings Current = new GlobalSettings();
        /// <summary>
        /// Set when Grasshopper and Rhino share one model: only changed objects are redrawn.
        /// </summary>
        internal bool bSharedDatabase;
    }
}
