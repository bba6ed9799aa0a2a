/*
 * Goo wrapper of a StructMaterial, passed along Grasshopper wires under the type name Material;
 * Duplicate creates another GH_StructMaterial from the current Value.
 */
using Grasshopper.Kernel.Types;

namespace ZenviNia.GH.Structure
{
    public class GH_StructMaterial : GH_GG_Goo<ZenviNia.Structure.StructMaterial>
    {
        public GH_StructMaterial() { }
        public GH_StructMaterial(ZenviNia.Structure.StructMaterial a) : base(a) { }
        public override IGH_Goo Duplicate() { return new GH_StructMaterial(Value); }
        public override string TypeName { get { return "Material"; } }
        public override string TypeDescription { get { return "Structural Material"; } }
    }
}
