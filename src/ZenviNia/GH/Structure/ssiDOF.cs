using Grasshopper.Kernel;

namespace ZenviNia.GH.Structure
{
    /// <summary>
    /// Input of a degree of freedom, by name or number.
    /// </summary>
    public class ssiDOF : GH_PersistentParam<GH_DOF>
    {
        public ssiDOF() : base(new GH_InstanceDescription("DOF", "D", "Degree of freedom monitored: U1, U2, U3, R1, R2, R3 (or 0 to 5)", valroLix.mGHCat, valroLix.mGHSubCat)) { }
    }
}
