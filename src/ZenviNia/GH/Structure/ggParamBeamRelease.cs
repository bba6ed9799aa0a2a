using Grasshopper.Kernel;

namespace ZenviNia.GH.Structure
{
    /// <summary>
    /// Input of a frame end release; text such as "FFFRRR" (R released, F fixed, x to zz) is taken too.
    /// </summary>
    public class ggParamBeamRelease : GH_PersistentParam<GH_ElemRelease>
    {
        public ggParamBeamRelease() : base(new GH_InstanceDescription("Release", "R", "Frame end release", valroLix.mGHCat, valroLix.mGHSubCat)) { }
    }
}
