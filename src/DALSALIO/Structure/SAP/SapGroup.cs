/*
 * Member-type structure list of objects; the constructor keeps the given list itself, so
 * getObjects returns that same list, not a copy.
 */
using System.Collections.Generic;

using ZenviNia.Structure.StructLists;
 

namespace ZenviNia.Structure.SAP
{
    public class SapGroup : StructList
    {
        internal List<StructObj> mObjects = new List<StructObj>();

        internal SapGroup(int id, string name, List<ZenviNia.Structure.StructObj> objs)
            : base(id, name, StructListType.MEMBER, "")
        {
            this.mObjects = objs;
        }
        public List<StructObj> getObjects()
        {
            return mObjects; 
        }
    }
}
