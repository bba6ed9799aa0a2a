using System.Collections.Generic;

namespace ZenviNia.Structure.SAP
{
    /// <summary>
    /// Ritz-vector modal case: the vectors start from the applied loads.
    /// </summary>
    public class SAPLoadCaseModalRitz : SAPLoadCaseModal
    {
        public SAPLoadCaseModalRitz(string name, int maxModes, int minModes, SAPLoadCase stiffnessCase, List<SAPModalCaseAppliedLoad> appliedLoads)
            : base(name, maxModes, minModes, stiffnessCase, appliedLoads) { }

        public override string ToString() => "LOADCASE " + Name + " TYPE MODAL RITZ";
    }
}
