/*
 * Carries a SAPLoadPattern between components under the name LoadPattern, apart from the analysis
 * cases of GH_AnalysisCase; GH_GG_Goo supplies casting and display, and Duplicate rewraps the
 * current Value.
 */
using Grasshopper.Kernel.Types;

namespace ZenviNia.GH.Structure
{
    public class GH_LoadCase : GH_GG_Goo<ZenviNia.Structure.SAP.SAPLoadPattern>
    {
        public GH_LoadCase() { }
        public GH_LoadCase(ZenviNia.Structure.SAP.SAPLoadPattern a) : base(a) { }
        public override IGH_Goo Duplicate() { return new GH_LoadCase(Value); }
        public override string TypeName { get { return "LoadPattern"; } }
        public override string TypeDescription { get { return "Load Pattern"; } }
        /// <summary>
        /// The pattern's id; 0 when there is none.
        /// </summary>
        internal int ID { get { return Value == null ? 0 : Value.ID; } }
    }
}
