/*
 * Carries a structural finite element through the IStructFiniteElement interface between
 * components; GH_GG_Goo supplies casting and, for model objects, text of type, id and name.
 */
using Grasshopper.Kernel.Types;

namespace ZenviNia.GH.Structure
{
    public class GH_FiniteElem : GH_GG_Goo<ZenviNia.Structure.Elements.IStructFiniteElement>
    {
        public GH_FiniteElem() { }
        public GH_FiniteElem(ZenviNia.Structure.Elements.IStructFiniteElement a) : base(a) { }
        public override IGH_Goo Duplicate() { return new GH_FiniteElem(Value); }
        public override string TypeName { get { return "FiniteElement"; } }
        public override string TypeDescription { get { return "Structural Finite Element"; } }
    }
}
