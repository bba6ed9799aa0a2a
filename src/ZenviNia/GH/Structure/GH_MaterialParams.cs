/*
 * Carries SapMaterialParamsConcrete, the concrete parameters of a material, between components as
 * ConcreteParams; time dependent parameters have their own goo, GH_MaterialParamsTimeDependent.
 */
using Grasshopper.Kernel.Types;

namespace ZenviNia.GH.Structure
{
    public class GH_MaterialParams : GH_GG_Goo<ZenviNia.Structure.SAP.SapMaterialParamsConcrete>
    {
        public GH_MaterialParams() { }
        public GH_MaterialParams(ZenviNia.Structure.SAP.SapMaterialParamsConcrete a) : base(a) { }
        public override IGH_Goo Duplicate() { return new GH_MaterialParams(Value); }
        public override string TypeName { get { return "ConcreteParams"; } }
        public override string TypeDescription { get { return "Concrete Material Parameters"; } }
    }
}
