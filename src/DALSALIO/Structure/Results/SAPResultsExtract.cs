/*
 * The constructors do no work of their own; they hand the ids, result case, combo flag and model
 * straight on to ResultsExtract.
 */
using ZenviNia.Structure.SAP;
using System.Collections.Generic;

namespace ZenviNia.Structure.Results
{
    /// <summary>
    /// Adds only forwarding constructors to ResultsExtract.
    /// </summary>
    public abstract partial class SAPResultsExtract : ResultsExtract
    {

        public SAPResultsExtract() : base() { }
        public SAPResultsExtract(List<int> ids, int resultcase, bool combo, StructureAnalysisModel mb) : base(ids, resultcase,  combo,mb) { }
 

    }
}
