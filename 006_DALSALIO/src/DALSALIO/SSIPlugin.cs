using System.Runtime.InteropServices;

namespace ZenviNia
{
    /// <summary>
    /// The companion Rhino plug-in; the Grasshopper components load only when Rhino has loaded it.
    /// </summary>
    [Guid("05F9404F-634F-42B7-8F1D-383E521DD3AA")]
    public class SSIPlugin : Rhino.PlugIns.PlugIn
    {
    }
}
