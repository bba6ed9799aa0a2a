namespace ZenviNia.Structure
{
    /// <summary>
    /// A horizontal reference plane at an elevation (model units); a storey plane when mIsStory.
    /// </summary>
    public class StructGridPlane : StructObj
    {
        internal double mElevation;
        internal bool mIsStory, mVisible = true;

        public StructGridPlane() { }

        internal StructGridPlane(int id, string name, double elevation, bool isStory) : base(id, name)
        {
            mElevation = elevation;
            mIsStory = isStory;
        }
    }
}
