/*
 * Holds the inputs shared by every result extraction: the IDs to read, the case index, whether the
 * case is a combination, and the model. Subclasses read results through extractResult, which takes
 * the analysis program's API model.
 */
using System.Collections.Generic;

namespace ZenviNia.Structure.Results
{
    public abstract class ResultsExtract
    {
        internal List<int> mIDs = new List<int>(); // these IDs are GGL IDs e.g. of elements or groups
        internal int mCase;
        internal StructModelBase mModel;
        internal bool mIsCombo;

        public ResultsExtract()
        {

        }
        protected ResultsExtract(List<int> ids, int resultcase, bool combo, StructModelBase mb)
        {
            mCase = resultcase;
            mIsCombo = combo;
            this.mIDs = ids;
            this.mModel = mb;
        }
        protected ResultsExtract(int id, int resultcase, StructModelBase mb)
        {
            this.mCase = resultcase;
            this.mIDs.Add(id);
            this.mModel = mb;
        }
         internal abstract object extractResult(ETABSv1.cSapModel model);

    }
}
