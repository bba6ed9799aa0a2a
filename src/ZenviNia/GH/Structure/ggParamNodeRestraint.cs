using Grasshopper.Kernel;

namespace ZenviNia.GH.Structure
{
    /// <summary>
    /// Input of a node restraint.
    /// </summary>
    public class ggParamNodeRestraint : GH_PersistentParam<GH_NodeRestraint>
    {
        public ggParamNodeRestraint() : base(new GH_InstanceDescription("Restraint", "R", "Node restraint", valroLix.mGHCat, valroLix.mGHSubCat)) { }
    }
}
