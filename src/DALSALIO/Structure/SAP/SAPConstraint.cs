/*
 * Constraint tied to a structure list through that list's ID; the virtual updateCOM returns false
 * here without touching the model.
 */
using ETABSv1;

using ZenviNia;
using ZenviNia.Structure;
using ZenviNia.Structure.StructLists;

namespace ZenviNia.Structure.SAP
{
    /// <summary>
    /// Constraint of SAP-software
    /// </summary>
    public class SAPConstraint : StructConstraint
    {
        internal int mListID;

        public SAPConstraint()
        {
        }
        protected SAPConstraint(string name, IStructList list) : base(name)
        {
             mListID = list.ID;
        }

        internal virtual bool updateCOM(cSapModel model)
        {
            return false;
        }
    }
}
