using System.Drawing;

namespace ZenviNia.GH.Structure
{
    /// <summary>
    /// The plug-in's names and icons: every component name starts with mPref, sits in the tab
    /// mGHCat and in a sub-category that starts with mGHSubCat.
    /// </summary>
    internal static class valroLix
    {
        internal static string mPref = ggPluginBasic.strCmdPref;
        internal static string mGHCat = ggPluginBasic.strCmdPref;
        internal static string mGHCatShortName = "wTix";
        internal static string mGHSubCat = ggPluginBasic.abrev + " ";
        internal static string mApplication = ggPluginBasic.mStrModelType;
        internal static string mLabelBeam = "Frame";

        internal static Bitmap mAddNode { get { return Properties.Resources.NodeCreate; } }
        internal static Bitmap mNodeAtt { get { return Properties.Resources.NodeAttribute; } }
        internal static Bitmap mNodeSupport { get { return Properties.Resources.NodeSupport; } }
        internal static Bitmap mAddBeam { get { return Properties.Resources.BeamCreate; } }
        internal static Bitmap mBeamAtt { get { return Properties.Resources.BeamAttribute; } }
        internal static Bitmap mAddFE { get { return Properties.Resources.FEmesh; } }
        internal static Bitmap mCreateList { get { return Properties.Resources.ListCreate; } }
        internal static Bitmap mTribLoad { get { return Properties.Resources.TributoryLoad; } }
    }
}
