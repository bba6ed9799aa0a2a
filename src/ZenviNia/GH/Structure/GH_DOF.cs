/*
 * Carries a degree of freedom of SAPFullLoadApplicationControl between components; if DOF is an
 * enumeration, GH_GG_Goo also casts it from its number or case-insensitive name.
 */
using Grasshopper.Kernel.Types;

namespace ZenviNia.GH.Structure
{
    public class GH_DOF : GH_GG_Goo<ZenviNia.Structure.SAP.SAPFullLoadApplicationControl.DOF>
    {
        public GH_DOF() { }
        public GH_DOF(ZenviNia.Structure.SAP.SAPFullLoadApplicationControl.DOF a) : base(a) { }
        public override IGH_Goo Duplicate() { return new GH_DOF(Value); }
        public override string TypeName { get { return "DOF"; } }
        public override string TypeDescription { get { return "Degree of Freedom"; } }
    }
}
