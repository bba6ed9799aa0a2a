using System.Globalization;
using System.Runtime.InteropServices;
using ZenviNia.Structure;

namespace ZenviNia
{
    /// <summary>
    /// The plug-in's panel, registered with Rhino under this type's GUID: it shows the node
    /// tolerance of the model, kept in the application settings between sessions. Headless: the
    /// panel keeps its value, nothing is shown.
    /// </summary>
    [Guid("867A4C68-B575-49EA-A078-529D4954D9F5")]
    public class ggPropDialog
    {
        const string NodeTolKey = "NodeTol";
        internal double mNodeTol = StructureModel.DesignModel.pointTol;

        public ggPropDialog()
        {
            double tol;
            if (double.TryParse(ggApp.mSettings.GetSetting(NodeTolKey, ""), NumberStyles.Float, CultureInfo.InvariantCulture, out tol))
                mNodeTol = tol;
        }

        internal void setNodeTol(double tol)
        {
            mNodeTol = tol;
        }

        internal void saveSettings()
        {
            ggApp.mSettings.SetSetting(NodeTolKey, mNodeTol.ToString(CultureInfo.InvariantCulture));
        }
    }
}
