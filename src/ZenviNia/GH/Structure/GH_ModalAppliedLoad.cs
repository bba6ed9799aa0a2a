/*
 * Carries a SAPModalCaseAppliedLoad, a load applied in a modal case, between components as
 * ModalAppliedLoad; casting and display come from GH_GG_Goo, and Duplicate rewraps the current
 * Value.
 */
using Grasshopper.Kernel.Types;

namespace ZenviNia.GH.Structure
{
    public class GH_ModalAppliedLoad : GH_GG_Goo<ZenviNia.Structure.SAP.SAPModalCaseAppliedLoad>
    {
        public GH_ModalAppliedLoad() { }
        public GH_ModalAppliedLoad(ZenviNia.Structure.SAP.SAPModalCaseAppliedLoad a) : base(a) { }
        public override IGH_Goo Duplicate() { return new GH_ModalAppliedLoad(Value); }
        public override string TypeName { get { return "ModalAppliedLoad"; } }
        public override string TypeDescription { get { return "Modal Case Applied Load"; } }
    }
}
