/*
 * Wraps a StructLoad so structural loads move between components as goo typed Load; Duplicate
 * rewraps the current Value in a new GH_StructLoad.
 */
using Grasshopper.Kernel.Types;

namespace ZenviNia.GH.Structure
{
    public class GH_StructLoad : GH_GG_Goo<ZenviNia.Structure.StructLoads.StructLoad>
    {
        public GH_StructLoad() { }
        public GH_StructLoad(ZenviNia.Structure.StructLoads.StructLoad a) : base(a) { }
        public override IGH_Goo Duplicate() { return new GH_StructLoad(Value); }
        public override string TypeName { get { return "Load"; } }
        public override string TypeDescription { get { return "Structural Load"; } }
    }
}
