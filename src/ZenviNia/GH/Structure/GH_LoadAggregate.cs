using Grasshopper.Kernel.Types;

namespace ZenviNia.GH.Structure
{
    /// <summary>
    /// A load case or combination, as the result queries take them; GH_LoadCaseCombo
    /// derives from it so a query can tell combinations apart.
    /// </summary>
    public class GH_LoadAggregate : GH_GG_Goo<ZenviNia.Structure.StructLoads.StructLoadAggregate>
    {
        public GH_LoadAggregate() { }
        public GH_LoadAggregate(ZenviNia.Structure.StructLoads.StructLoadAggregate a) : base(a) { }
        public override IGH_Goo Duplicate() { return new GH_LoadAggregate(Value); }
        public override string TypeName { get { return "LoadAggregate"; } }
        public override string TypeDescription { get { return "Load Case or Combination"; } }
    }
}
