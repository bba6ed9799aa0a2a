/*
 * Base record shared by the node, 1D, 2D and reaction result classes: member IDs, case name,
 * result name and unit, all set through its chained constructors.
 */
using System.Collections.Generic;

namespace ZenviNia.Structure.Results
{
    public class ResultSet
    {
        public List<int> mIDs;//构件ID，从0开始
        public string mCase;//工况
        public string mResult;//结果
        public string mUnit;//单位
        /// <summary>
        /// Leaves every field null.
        /// </summary>
        public ResultSet()
        { }
        public ResultSet(List<int> ids, string caseID, string result, string unit)
        {
            mIDs = ids;
            mCase = caseID;
            mResult = result;
            mUnit = unit;
        }
        /// <summary>
        /// Shorter overloads chain to the full constructor, using an empty string as the case name;
        /// the two-argument form also supplies a new empty ID list.
        /// </summary>
        public ResultSet(List<int> ids, string result, string unit) : this(ids, "", result, unit) { }
        public ResultSet(string result, string unit) : this(new List<int>(), "", result, unit) { }
        /// <summary>
        /// Null fields are joined as empty text by string concatenation.
        /// </summary>
        public override string ToString()
        {
            // StringTable.Get(8305) is placed between the result, the case and the unit.
            return mResult + StringTable.Get(8305) + mCase + StringTable.Get(8305) + mUnit;
        }
    }
}
