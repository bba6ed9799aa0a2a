/*
 * Carries a StructModelContainer, the structural model, as goo named Model; Duplicate makes a new
 * GH_StructModel around the current Value.
 */
using Grasshopper.Kernel.Types;

namespace ZenviNia.GH.Structure
{
    public class GH_StructModel : GH_GG_Goo<ZenviNia.Structure.StructModelContainer>
    {
        public GH_StructModel() { }
        public GH_StructModel(ZenviNia.Structure.StructModelContainer a) : base(a) { }
        public override IGH_Goo Duplicate() { return new GH_StructModel(Value); }
        public override string TypeName { get { return "Model"; } }
        public override string TypeDescription { get { return "Structural Model"; } }
    }
}
