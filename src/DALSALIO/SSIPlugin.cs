using System.Runtime.InteropServices;
using Rhino.PlugIns;
using ZenviNia.Structure;

namespace ZenviNia
{
    /// <summary>
    /// The companion Rhino plug-in; the Grasshopper components load only when Rhino has loaded it.
    /// </summary>
    [Guid("05F9404F-634F-42B7-8F1D-383E521DD3AA")]
    public class SSIPlugin : Rhino.PlugIns.PlugIn
    {
        /// <summary>
        /// The model the script interface (SSIScript) works on: the current model.
        /// </summary>
        internal static StructureAnalysisModel mActor { get { return DocModel.Current; } }

        protected override LoadReturnCode OnLoad(ref string errorMessage)
        {
            GGRhinoUtil.init(this);
            return LoadReturnCode.Success;
        }

        protected override void OnShutdown()
        {
            GGRhinoUtil.unload();
        }
    }
}
