/*
 * Both methods return null for any input, so callers get no result set and no object list from
 * this extractor.
 */
using System.Collections.Generic;
using ETABSv1;

namespace ZenviNia.Structure.Results
{
    public class SAPResultsExtractColdFormedUtilisationSummarySet : ResultsExtract
    {
        public SAPResultsExtractColdFormedUtilisationSummarySet(List<int> ids, StructureAnalysisModel model) : base(ids, model) { }
        internal override object ExtractResults(cSapModel db, string casecombo, string eleKey)
        {
            return null;
        }
        internal List<object> ExtractColdFormedObjects(cSapModel db, string casecombo, string eleKey)
        {
            return null;
        }
    }
}
