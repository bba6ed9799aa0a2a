/*
 * Holds static text constants for a Rhino plug-in working with ETABS model data: a command-name
 * prefix, a Guid, two file extensions, file-dialog text and request command names. The two request
 * names are built from the prefix when the type initializes.
 */
using System;
using RH = Rhino;
using Rhino.Geometry;
using Rhino.DocObjects;
using Rhino.Collections;
using Rhino.Display;
using RhINput = Rhino.Input;
using RhINputCustom = Rhino.Input.Custom;

using Karamba.Geometry;
namespace ZenviNia {
  internal class ggPluginBasic {
    internal static string strCmdPref = "welreTix";
    public static Guid mPlugInID = new Guid("{05F9404F-634F-42B7-8F1D-383E521DD3AA}");
    internal static string abrev = "ETABS";
    internal static string mExt = ".edb";
    internal static string mExtText = ".e2k";
    internal static string fileDesc = "ETABS Structural Data (*.e2k)";
    /// <summary>
    /// The filter is a description and pattern pair separated by a bar, so its first half should
    /// stay identical to fileDesc.
    /// </summary>
    internal static string dlgFileDesc = "ETABS Structural Data (*.e2k)|*.e2k";
    internal static string mStrModelType = "ETABS";
    internal static string mStrModelTypeAbrev = "ETABS";
    /// <summary>
    /// Composed from strCmdPref at type initialization, so this reads "welreTixZZLicenseRequest";
    /// changing the prefix renames both request commands.
    /// </summary>
    internal static string mLicRequest = strCmdPref + "ZZLicenseRequest";
    internal static string mSupportRequest = strCmdPref + "ZZSupportRequest";
  }
}
