/*
 * Carries a DIRECTION value for loads; if DIRECTION is an enumeration, casting from a number or
 * name is accepted only for defined members.
 */
using Grasshopper.Kernel.Types;

namespace ZenviNia.GH.Structure
{
    public class GH_Direction : GH_GG_Goo<ZenviNia.Structure.DIRECTION>
    {
        public GH_Direction() { }
        public GH_Direction(ZenviNia.Structure.DIRECTION a) : base(a) { }
        public override IGH_Goo Duplicate() { return new GH_Direction(Value); }
        public override string TypeName { get { return "Direction"; } }
        public override string TypeDescription { get { return "Load Direction"; } }
    }
}
