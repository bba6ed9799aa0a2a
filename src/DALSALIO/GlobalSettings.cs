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
        /// <summary>
        /// Set to keep the licence notice from being shown; the licence is checked all the same.
        /// </summary>
        internal bool bSuppressLicense;
    }
}
