namespace ZenviNia
{
    /// <summary>
    /// Applies a property to the selected objects by running the plugin command
    /// </summary>
    public class ssiUtilApplyProps
    {
        /// <summary>
        /// Command name used by runCmd; the script passes it with the property ID as its argument.
        /// </summary>
        public static string mCmdName = string.Concat(ggPluginBasic.strCmdPref, "");

        public ssiUtilApplyProps()
        {
        }

        /// <summary>
        /// Runs the apply command for the given property and redraws the views
        /// </summary>
        /// <param name="propID">ID of the property to apply</param>
        internal static void runCmd(int propID)
        {
            // RunScript with echo off runs the command as if typed, with the property ID as its
            // argument; the redraw then shows the applied properties.
            string script = string.Concat(new object[] { "", mCmdName, "", propID, "" });
            Rhino.RhinoApp.RunScript(script, false);
            Rhino.RhinoDoc.ActiveDoc.Views.Redraw();
        }
    }
}
