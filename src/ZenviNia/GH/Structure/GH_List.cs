/*
 * Carries a StructList between components, shown to users as Group; casting and display come from
 * GH_GG_Goo, and Duplicate rewraps the current Value.
 */
using Grasshopper.Kernel.Types;

namespace ZenviNia.GH.Structure
{
    public class GH_List : GH_GG_Goo<ZenviNia.Structure.StructLists.StructList>
    {
        public GH_List() { }
        public GH_List(ZenviNia.Structure.StructLists.StructList a) : base(a) { }
        public override IGH_Goo Duplicate() { return new GH_List(Value); }
        public override string TypeName { get { return "Group"; } }
        public override string TypeDescription { get { return "Structural Group"; } }
    }
}
