/*
 * Carries a SAPLoadCase, an analysis load case, between components; GH_GG_Goo supplies casting and
 * display, and this type supplies only its names and duplication.
 */
using Grasshopper.Kernel.Types;

namespace ZenviNia.GH.Structure
{
    public class GH_AnalysisCase : GH_GG_Goo<ZenviNia.Structure.SAP.SAPLoadCase>
    {
        public GH_AnalysisCase() { }
        public GH_AnalysisCase(ZenviNia.Structure.SAP.SAPLoadCase a) : base(a) { }
        public override IGH_Goo Duplicate() { return new GH_AnalysisCase(Value); }
        public override string TypeName { get { return "AnalysisCase"; } }
        public override string TypeDescription { get { return "Analysis Load Case"; } }
    }
}
