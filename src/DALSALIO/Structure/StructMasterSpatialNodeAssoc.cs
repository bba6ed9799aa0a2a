using System.Collections.Generic;

namespace ZenviNia.Structure
{
    /// <summary>
    /// A master node and the nodes that follow it.
    /// </summary>
    public class StructMasterSpatialNodeAssoc : StructObj
    {
        internal List<int> mNodeIDs = new List<int>();

        internal bool hasNode(int nodeID)
        {
            return mNodeIDs.Contains(nodeID);
        }
    }
}
