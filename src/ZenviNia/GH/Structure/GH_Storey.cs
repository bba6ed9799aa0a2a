/*
 * Goo holding a BuildingStory so building storeys pass between components under the name Storey;
 * Duplicate rewraps Value in a new instance.
 */
using Grasshopper.Kernel.Types;

namespace ZenviNia.GH.Structure
{
    public class GH_Storey : GH_GG_Goo<ZenviNia.Structure.BuildingStory>
    {
        public GH_Storey() { }
        public GH_Storey(ZenviNia.Structure.BuildingStory a) : base(a) { }
        public override IGH_Goo Duplicate() { return new GH_Storey(Value); }
        public override string TypeName { get { return "Storey"; } }
        public override string TypeDescription { get { return "Building Storey"; } }
    }
}
