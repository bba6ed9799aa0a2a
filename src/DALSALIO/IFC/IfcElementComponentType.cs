/*
 * Abstract base for component types that adds nothing to IfcElementType: its constructors and
 * parseFields pass straight to the base, so subclasses read and write only the inherited fields.
 */
using System.Collections.Generic;

namespace ZenviNia.IFC
{
    public abstract class IfcElementComponentType : IfcElementType
    {
        //constructors
        protected IfcElementComponentType()
        {
        }

        protected IfcElementComponentType(IfcElementComponentType el)
            : base(el)
        {
        }

        // new object wrappers
        protected IfcElementComponentType(STPModelData m, string name, List<int> genData)
            : base(m, name, genData)
        {
        }

        protected static void parseFields(IfcElementComponentType t, List<string> arrFields, ref int ipos)
        {
            IfcElementType.parseFields(t, arrFields, ref ipos);
        }
    }
}
