using System.Collections.Generic;

namespace ZenviNia.Structure.Results
{
    /// <summary>
    /// Base of the design summary result sets: the ids of the designed frames and, at the same
    /// index, the section each was designed with.
    /// </summary>
    public abstract class SAPResultsSetSectionUtilisationSummary : ResultSet
    {
        public List<string> mDesignSections = new List<string>();
        /// <summary>
        /// Starts empty, to be filled frame by frame.
        /// </summary>
        protected SAPResultsSetSectionUtilisationSummary() : base(new List<int>(), "", "", "") { }
        protected SAPResultsSetSectionUtilisationSummary(List<int> ids, List<string> designSections, string result, string unit) : base(ids, result, unit)
        {
            mDesignSections = designSections;
        }
    }
}
