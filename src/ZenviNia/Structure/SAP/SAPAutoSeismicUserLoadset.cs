using System.Collections.Generic;

namespace ZenviNia.Structure.SAP
{
    /// <summary>
    /// User seismic loads by story: parallel lists where index i of each describes the same story
    /// (story and diaphragm ids, forces X and Y, moment about Z, and the X and Y of the point the
    /// load acts at), with the eccentricity ratio of the set. Empty force or position lists give
    /// zeros or blank cells.
    /// </summary>
    public class SAPAutoSeismicUserLoadset
    {
        internal List<int> Stories = new List<int>(), Diaphragms = new List<int>();
        internal List<double> ForceX = new List<double>(), ForceY = new List<double>(), MomentZ = new List<double>(), XPositions = new List<double>(), YPositions = new List<double>();
        internal double EccentricityRatio = 0.05;

        public SAPAutoSeismicUserLoadset() { }

        public SAPAutoSeismicUserLoadset(List<int> stories, List<int> diaphragms, List<double> fx, List<double> fy, List<double> mz, List<double> x, List<double> y, double eccentricityRatio)
        {
            Stories = stories; Diaphragms = diaphragms; ForceX = fx; ForceY = fy; MomentZ = mz; XPositions = x; YPositions = y;
            EccentricityRatio = eccentricityRatio;
        }
    }
}
