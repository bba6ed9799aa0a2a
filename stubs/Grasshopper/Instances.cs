// Stand-in for Grasshopper's Grasshopper.Instances: the component and document servers of the
// one Grasshopper session in this process.
using Grasshopper.Kernel;

namespace Grasshopper
{
    public static class Instances
    {
        public static GH_ComponentServer ComponentServer { get; } = new GH_ComponentServer();
        public static GH_DocumentServer DocumentServer { get; } = new GH_DocumentServer();
    }
}
