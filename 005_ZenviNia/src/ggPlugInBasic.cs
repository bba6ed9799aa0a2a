/*
 * Holds static plugin settings: a fixed GUID, a command prefix, file extensions and file dialog
 * text, with two request command names built from that prefix.
 */
using System;

namespace ZenviNia
{
  class ggPluginBasic
  {
    public static Guid mPlugInID = new Guid("{05F9404F-634F-42B7-8F1D-383E521DD3AA}");
    static internal string strCmdPref = "welreTix";
    static internal string abrev = "ETABS";
    static internal string mExt = ".edb";
    static internal string mExtText = ".e2k";
    static internal string fileDesc = "ETABS Structural Data (*.e2k)";
    static internal string dlgFileDesc = "ETABS Structural Data (*.e2k)|*.e2k";
    static internal string mStrModelType = "ETABS";
    static internal string mStrModelTypeAbrev = "ETABS";
    /// <summary>
    /// Static initializers run in textual order, so strCmdPref must stay declared above these two
    /// fields or they would lose the prefix.
    /// </summary>
    static internal string mLicRequest = strCmdPref + "ZZLicenseRequest";
    static internal string mSupportRequest = strCmdPref + "ZZSupportRequest";
  }
}
