/*
 * Defines a StructObj subtype with no members of its own; its three constructors just forward to
 * StructObj's constructors.
 */
namespace ZenviNia.Structure.StructLoads
{
    public class StructLoadAggregate : StructObj
    {
        public StructLoadAggregate()
        {
           
        }
        /// <summary>
        /// Passes a to StructObj's matching constructor, since this class declares no fields of its
        /// own to copy.
        /// </summary>
        public StructLoadAggregate(StructLoadAggregate a) : base(a)
        {
            
        }
        public StructLoadAggregate(int id, string name)
            : base(id, name)
        {
            
        }
    }
}
