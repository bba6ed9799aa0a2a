/*
 * Base for constraints that write themselves into a SAP model. It stores a registry list ID and a
 * Replace flag that defaults to true. ApplyToModel does nothing and returns false unless a
 * subclass overrides it.
 */
using ETABSv1;
using Rhino.Geometry;

namespace ZenviNia.Structure.SAP
{
    public class SAPConstraint: StructConstraint
    {
        internal int ListId;
        internal bool Replace = true;
        public SAPConstraint() : base() { }
        public SAPConstraint(string name) : base(name) { }
        protected SAPConstraint(string name, StructLists.StructList list) : base(name)
        {
            // A null list leaves ListId at 0.
            if(list != null)
                ListId = list.ID;
        }
       virtual internal bool ApplyToModel(cSapModel model) { return false; }
    }
}
