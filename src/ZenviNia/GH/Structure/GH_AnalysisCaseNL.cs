/*
 * Carries a SAPLoadCaseNonLinear between components, kept as its own goo type with the name
 * AnalysisCaseNL; casting and display come from GH_GG_Goo, and duplication rewraps the current
 * Value.
 */
using Grasshopper.Kernel.Types;

namespace ZenviNia.GH.Structure
{
    public class GH_AnalysisCaseNL : GH_GG_Goo<ZenviNia.Structure.SAP.SAPLoadCaseNonLinear>
    {
        public GH_AnalysisCaseNL() { }
        public GH_AnalysisCaseNL(ZenviNia.Structure.SAP.SAPLoadCaseNonLinear a) : base(a) { }
        public override IGH_Goo Duplicate() { return new GH_AnalysisCaseNL(Value); }
        public override string TypeName { get { return "AnalysisCaseNL"; } }
        public override string TypeDescription { get { return "Nonlinear Analysis Load Case"; } }
    }
}
