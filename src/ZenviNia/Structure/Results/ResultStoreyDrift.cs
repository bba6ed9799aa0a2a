using Rhino.Geometry;

namespace ZenviNia.Structure.Results
{
    /// <summary>
    /// One storey drift row: the storey's id, the drift as a vector of its X, Y and Z parts, and
    /// the step it belongs to.
    /// </summary>
    public class ResultStoreyDrift
    {
        internal int mID, mStep;
        internal string mStoreyName, mStepType, mLabel;
        internal Vector3d mDrift;
        internal ResultStoreyDrift(int id, string storeyName, double x, double y, double z, int step, string stepType, string label)
        {
            mID = id;
            mStoreyName = storeyName;
            mDrift = new Vector3d(x, y, z);
            mStep = step;
            mStepType = stepType;
            mLabel = label;
        }
    }
}
