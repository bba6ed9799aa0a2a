/*
 * Static settings for a plug-in: a command prefix, a fixed ID, ETABS file extensions and dialog
 * filter text, and request command names built from the prefix.
 */
using System;

namespace ZenviNia
{
    internal class ggPluginBasic
    {
        /// <summary>
        /// Static initializers run in textual order, so this must stay above mLicRequest and
        /// mSupportRequest, which read it.
        /// </summary>
        internal static string strCmdPref = "welreTix";
        public static Guid mPlugInID = new Guid("{05F9404F-634F-42B7-8F1D-383E521DD3AA}");

        internal static string abrev = "ETABS";
        internal static string mExt = ".edb";
        internal static string mExtText = ".e2k";

        internal static string fileDesc = "ETABS Structural Data (*.e2k)";
        /// <summary>
        /// Uses the description|pattern form that .NET file dialog filters expect.
        /// </summary>
        internal static string dlgFileDesc = "ETABS Structural Data (*.e2k)|*.e2k";
        internal static string mStrModelType = "ETABS";
        internal static string mStrModelTypeAbrev = "ETABS";

        /// <summary>
        /// Built by concatenation, so this becomes "welreTixZZLicenseRequest"; changing strCmdPref
        /// renames both request commands.
        /// </summary>
        internal static string mLicRequest = strCmdPref + "ZZLicenseRequest";
        internal static string mSupportRequest = strCmdPref + "ZZSupportRequest";
    }
}
