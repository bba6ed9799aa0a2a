using Grasshopper.Kernel;

namespace ZenviNia.GH.Structure
{
    /// <summary>
    /// Input of a node restraint; text such as "111000" (1 fixed, 0 free, X to ZZ) is taken too.
    /// </summary>
    public class ggParamNodeRestraint : GH_PersistentParam<GH_NodeRestraint>
    {
        public ggParamNodeRestraint() : base(new GH_InstanceDescription("Restraint", "R", "Node restraint", valroLix.mGHCat, valroLix.mGHSubCat)) { }
    }
}
