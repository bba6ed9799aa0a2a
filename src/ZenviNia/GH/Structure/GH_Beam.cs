/*
 * Carries a frame element through its IStructBeam interface, shown as Frame; GH_GG_Goo casts to
 * and from it and prints type, id and name when the value is a StructObj.
 */
using Grasshopper.Kernel.Types;

namespace ZenviNia.GH.Structure
{
    public class GH_Beam : GH_GG_Goo<ZenviNia.Structure.Elements.IStructBeam>
    {
        public GH_Beam() { }
        public GH_Beam(ZenviNia.Structure.Elements.IStructBeam a) : base(a) { }
        public override IGH_Goo Duplicate() { return new GH_Beam(Value); }
        public override string TypeName { get { return "Frame"; } }
        public override string TypeDescription { get { return "Structural Frame Element"; } }
    }
}
