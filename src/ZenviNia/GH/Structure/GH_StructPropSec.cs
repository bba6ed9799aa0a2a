/*
 * Carries a StructPropSec frame section property between components as goo named FrameProp;
 * Duplicate passes the current Value to a new wrapper.
 */
using Grasshopper.Kernel.Types;

namespace ZenviNia.GH.Structure
{
    public class GH_StructPropSec : GH_GG_Goo<ZenviNia.Structure.Props.StructPropSec>
    {
        public GH_StructPropSec() { }
        public GH_StructPropSec(ZenviNia.Structure.Props.StructPropSec a) : base(a) { }
        public override IGH_Goo Duplicate() { return new GH_StructPropSec(Value); }
        public override string TypeName { get { return "FrameProp"; } }
        public override string TypeDescription { get { return "Frame Section Property"; } }
    }
}
