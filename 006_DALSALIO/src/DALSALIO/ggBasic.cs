namespace ZenviNia
{
    /// <summary>
    /// General helpers shared by every part of the plug-in.
    /// </summary>
    internal static class ggBasic
    {
        /// <summary>
        /// Writes a line to the Rhino command line.
        /// </summary>
        internal static void printMessage(string message)
        {
            Rhino.RhinoApp.WriteLine(message);
        }
    }
}
