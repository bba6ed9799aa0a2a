/*
 * Carries the time dependent concrete parameters between components as
 * ConcreteTimeDependentParams, apart from the plain parameters of GH_MaterialParams; GH_GG_Goo
 * supplies casting and display, and Duplicate rewraps the current Value.
 */
using Grasshopper.Kernel.Types;

namespace ZenviNia.GH.Structure
{
    public class GH_MaterialParamsTimeDependent : GH_GG_Goo<ZenviNia.Structure.SAP.SapMaterialParamsConcreteTimeDependendEC>
    {
        public GH_MaterialParamsTimeDependent() { }
        public GH_MaterialParamsTimeDependent(ZenviNia.Structure.SAP.SapMaterialParamsConcreteTimeDependendEC a) : base(a) { }
        public override IGH_Goo Duplicate() { return new GH_MaterialParamsTimeDependent(Value); }
        public override string TypeName { get { return "ConcreteTimeDependentParams"; } }
        public override string TypeDescription { get { return "Concrete Time Dependent Material Parameters"; } }
    }
}
