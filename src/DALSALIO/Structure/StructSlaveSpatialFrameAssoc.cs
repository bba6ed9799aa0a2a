using System.Collections.Generic;

namespace ZenviNia.Structure
{
    /// <summary>
    /// A frame whose nodes follow a master (slave) frame.
    /// </summary>
    public class StructSlaveSpatialFrameAssoc : StructObj
    {
        internal List<int> mNodeIDs = new List<int>();

        internal bool hasNode(int nodeID)
        {
            return mNodeIDs.Contains(nodeID);
        }
    }
}
