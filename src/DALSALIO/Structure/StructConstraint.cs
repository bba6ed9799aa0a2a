/*
 * Named structural object for constraints; the named constructor always passes ID 0 to StructObj.
 */
using ZenviNia.Structure.StructLists;
using ZenviNia.Structure.Preprocessing;

using ZenviNia.IO;
using ZenviNia;
namespace ZenviNia.Structure
{
    public class StructConstraint : StructObj
    {
        public StructConstraint()
        {
        }
        protected StructConstraint(string name)
            : base(0, name)
        {
        }
    }
}
