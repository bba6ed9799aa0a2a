/*
 * Base for area element results such as stress or strain: a ResultSet plus the maximum and minimum
 * supplied by its constructor.
 */
using System.Collections.Generic;
namespace ZenviNia.Structure.Results
{
    /// <summary>
    /// ItemForce应力/应变等
    /// (1) 首先提取2D面单元值
    /// (2) 应力输出是以下坐标系中之一：面单元局部坐标系、用户定义的坐标系或整体坐标系。应变输出是以下坐标系中之一：局部坐标1或局部坐标2系统。
    /// </summary>
    public class ResultSet2dElementsBase : ResultSet
    {
        public double mMax;
        public double mMin;

        /// <summary>
        /// mMax and mMin stay 0 here.
        /// </summary>
        public ResultSet2dElementsBase()
            : base()
        { }

        public ResultSet2dElementsBase(List<int> ids, string caseID, string result, string unit,
            double max, double min)
            : base(ids, caseID, result, unit)
        {
            mMax = max;
            mMin = min;
        }
    }
}
