/*
 * Carries a SAPAreaSpring between components under the name AreaSpring; GH_GG_Goo handles casting
 * and display, and Duplicate rewraps the current Value in a new goo.
 */
using Grasshopper.Kernel.Types;

namespace ZenviNia.GH.Structure
{
    public class GH_AreaSupport : GH_GG_Goo<ZenviNia.Structure.SAP.SAPAreaSpring>
    {
        public GH_AreaSupport() { }
        public GH_AreaSupport(ZenviNia.Structure.SAP.SAPAreaSpring a) : base(a) { }
        public override IGH_Goo Duplicate() { return new GH_AreaSupport(Value); }
        public override string TypeName { get { return "AreaSpring"; } }
        public override string TypeDescription { get { return "Area Spring Support"; } }
    }
}
