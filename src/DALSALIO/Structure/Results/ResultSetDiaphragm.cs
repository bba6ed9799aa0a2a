using System.Collections.Generic;
using Rhino.Geometry;

namespace ZenviNia.Structure.Results
{
    /// <summary>
    /// Diaphragm results: per diaphragm the storeys it was read at, with a point (e.g. the centre
    /// of mass) and a vector for each, and the longest and shortest vector of the set.
    /// </summary>
    public class ResultSetDiaphragm : ResultSet
    {
        public string mStepID, mStepType;
        public List<List<string>> mStories = new List<List<string>>();
        public List<List<Point3d>> mLocations = new List<List<Point3d>>();
        public List<List<Vector3d>> mResults = new List<List<Vector3d>>();
        public Vector3d mMax, mMin;
        public ResultSetDiaphragm() { }
        public ResultSetDiaphragm(List<int> ids, string caseID, string result, string unit, List<List<string>> stories, string stepID, string stepType,
            List<List<Point3d>> locations, List<List<Vector3d>> results, Vector3d max, Vector3d min) : base(ids, caseID, result, unit)
        {
            mStories = stories;
            mStepID = stepID;
            mStepType = stepType;
            mLocations = locations;
            mResults = results;
            mMax = max;
            mMin = min;
        }
    }
}
