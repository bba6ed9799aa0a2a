/*
 * Carries a SAPFullLoadApplicationControl, the load application control of nonlinear cases,
 * between components; its nested DOF type has its own goo, GH_DOF, and GH_GG_Goo supplies casting
 * and display.
 */
using Grasshopper.Kernel.Types;

namespace ZenviNia.GH.Structure
{
    public class GH_FullLoadApplicationControl : GH_GG_Goo<ZenviNia.Structure.SAP.SAPFullLoadApplicationControl>
    {
        public GH_FullLoadApplicationControl() { }
        public GH_FullLoadApplicationControl(ZenviNia.Structure.SAP.SAPFullLoadApplicationControl a) : base(a) { }
        public override IGH_Goo Duplicate() { return new GH_FullLoadApplicationControl(Value); }
        public override string TypeName { get { return "LoadApplicationControl"; } }
        public override string TypeDescription { get { return "Nonlinear Load Application Control"; } }
    }
}
