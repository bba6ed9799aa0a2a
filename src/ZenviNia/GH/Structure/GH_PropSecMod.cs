/*
 * Carries StructPropSec.Section_Analysis objects, the frame property modifiers, as Grasshopper goo
 * named FramePropModifiers; Duplicate creates a new wrapper from the current Value.
 */
using Grasshopper.Kernel.Types;

namespace ZenviNia.GH.Structure
{
    public class GH_PropSecMod : GH_GG_Goo<ZenviNia.Structure.Props.StructPropSec.Section_Analysis>
    {
        public GH_PropSecMod() { }
        public GH_PropSecMod(ZenviNia.Structure.Props.StructPropSec.Section_Analysis a) : base(a) { }
        public override IGH_Goo Duplicate() { return new GH_PropSecMod(Value); }
        public override string TypeName { get { return "FramePropModifiers"; } }
        public override string TypeDescription { get { return "Frame Property Modifiers"; } }
    }
}
