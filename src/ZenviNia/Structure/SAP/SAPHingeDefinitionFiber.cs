using System.Collections.Generic;

namespace ZenviNia.Structure.SAP
{
    /// <summary>
    /// A fiber hinge: its fibers (none when the program derives them from the section), and its
    /// length, relative to the frame length or absolute. mDefinition is the section the fibers
    /// were taken from; only hinges with one have their fibers written.
    /// </summary>
    public class SAPHingeDefinitionFiber : SAPHinge
    {
        internal List<SAPFiberHingeData> HingeData = new List<SAPFiberHingeData>();
        internal bool IsRelativeLength = true;
        internal double HingeLength;
        internal Props.StructPropSec mDefinition;
    }
}
