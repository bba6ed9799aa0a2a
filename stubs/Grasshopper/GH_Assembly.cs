// Stand-in for Grasshopper's assembly loading types: a plug-in assembly offers a priority loader
// and a banner; the host creates both.
using System.Drawing;

namespace Grasshopper.Kernel
{
    public enum GH_LoadingInstruction { Proceed, Abort }

    public abstract class GH_AssemblyPriority
    {
        public abstract GH_LoadingInstruction PriorityLoad();
    }

    public abstract class GH_AssemblyInfo
    {
        public virtual string Name { get { return GetType().Assembly.GetName().Name; } }
        public virtual Bitmap Icon { get { return null; } }
        public virtual string Description { get { return ""; } }
        public virtual string Version { get { return ""; } }
        public virtual string AssemblyVersion { get { return GetType().Assembly.GetName().Version.ToString(); } }
        public virtual string AuthorName { get { return ""; } }
        public virtual string AuthorContact { get { return ""; } }
    }
}
