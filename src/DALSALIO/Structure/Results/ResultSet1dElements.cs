/*
 * Stores the results of a set of line elements for one case, with sampling positions and values
 * kept as one inner list per element. It also keeps a maximum and minimum, which the constructor
 * stores as given without working them out from mResults.
 */
using System.Collections.Generic;

namespace ZenviNia.Structure.Results
{
    /// <summary>
    /// 会提取弯矩，剪力，轴力等，计算所有的值，找到上下限，并记录在内部
    /// </summary>
    public class ResultSet1dElements : ResultSet
    {
        //单元位置，如果是InterestingPosition，为SAP中位置，否则为两端位置
        public List<List<double>> mPos = new List<List<double>>();

        /// <summary>
        /// Parallel to mPos: inner list i holds the values at the positions in mPos[i].
        /// </summary>
        public List<List<double>> mResults = new List<List<double>>();

        //当前该集合的结果最大值
        public double mMax;
        public double mMin;

        public ResultSet1dElements()
        { }

        /// <summary>
        /// Leaves mPos and mResults as empty lists, and mMax and mMin at 0.
        /// </summary>
        public ResultSet1dElements(List<int> ids, string caseID, string result, string unit)
            : base(ids, caseID, result,unit)
        { }
        /// <summary>
        /// The lists are kept by reference, so later changes to them show through this object.
        /// </summary>
        public ResultSet1dElements(List<int> ids, string caseID,string result,string unit,
            List<List<double>> pos, List<List<double>> results, double max, double min)
            : base(ids,caseID,result,unit)
        {
            mMax = max;
            mMin = min;
            mPos = pos;
            mResults = results;
        }
    }
}
