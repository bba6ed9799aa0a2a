using System.Collections.Generic;
using ZenviNia.IFC;

namespace ZenviNia.Structure.Props
{
    /// <summary>
    /// Box welded from four plates: square corners; written to IFC by its outline.
    /// </summary>
    public class StructWeldedBox : StructRHSProperties
    {
        public StructWeldedBox(string name, double h, double b, double tw, double tf) : base(name, h, b, tw, tf) { }

        internal override IfcProfileDef getIFC(STPModelData md, string name, List<int> genData) { return getIFCOutline(md, name, genData); }
    }
}
