/*
 * Carries a SAPLineSpring between components, shown as LineSpring; casting and display come from
 * GH_GG_Goo, and Duplicate rewraps the current Value in a new goo.
 */
using Grasshopper.Kernel.Types;

namespace ZenviNia.GH.Structure
{
    public class GH_LineSupport : GH_GG_Goo<ZenviNia.Structure.SAP.SAPLineSpring>
    {
        public GH_LineSupport() { }
        public GH_LineSupport(ZenviNia.Structure.SAP.SAPLineSpring a) : base(a) { }
        public override IGH_Goo Duplicate() { return new GH_LineSupport(Value); }
        public override string TypeName { get { return "LineSpring"; } }
        public override string TypeDescription { get { return "Line Spring Property"; } }
    }
}
