/*
 * Keeps one Vector3d per node for one case, with vector maximum and minimum stored as passed in.
 */
using System.Collections.Generic;
using Rhino.Geometry;

namespace ZenviNia.Structure.Results
{
    public class ResultSetNode : ResultSet
    {
        public Vector3d mMax;
        public Vector3d mMin;
        public List<Vector3d> mResults;
        /// <summary>
        /// mResults stays null with this constructor.
        /// </summary>
        public ResultSetNode()
        {

        }
        public ResultSetNode(List<int> ids, string caseID, string result, string unit,
            List<Vector3d> disps, Vector3d max, Vector3d min)
            : base(ids, caseID, result, unit)
        {
            mResults = disps;
            mMax = max;
            mMin = min;
        }
    }
}
