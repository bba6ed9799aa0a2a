using System.Collections.Generic;
using Rhino.Geometry;

namespace ZenviNia.Structure.Results
{
    /// <summary>
    /// Storey results (forces, moments, drifts, masses): per storey the locations read and one
    /// vector per location, with the longest and shortest vector of the set.
    /// </summary>
    public class ResultSetStorey : ResultSet
    {
        public string mStepID, mStepType;
        public List<List<string>> mLocations = new List<List<string>>();
        public List<List<Vector3d>> mResults = new List<List<Vector3d>>();
        public Vector3d mMax, mMin;
        public ResultSetStorey() { }
        public ResultSetStorey(List<int> ids, string caseID, string result, string unit, string stepID, string stepType,
            List<List<string>> locations, List<List<Vector3d>> results, Vector3d max, Vector3d min) : base(ids, caseID, result, unit)
        {
            mStepID = stepID;
            mStepType = stepType;
            mLocations = locations;
            mResults = results;
            mMax = max;
            mMin = min;
        }
    }
}
