/*
 * Wraps a SAPArea structural area element as goo typed Area, so area elements can travel along
 * Grasshopper wires; Duplicate rewraps Value.
 */
using Grasshopper.Kernel.Types;

namespace ZenviNia.GH.Structure
{
    public class GH_SAPArea : GH_GG_Goo<ZenviNia.Structure.SAP.SAPArea>
    {
        public GH_SAPArea() { }
        public GH_SAPArea(ZenviNia.Structure.SAP.SAPArea a) : base(a) { }
        public override IGH_Goo Duplicate() { return new GH_SAPArea(Value); }
        public override string TypeName { get { return "Area"; } }
        public override string TypeDescription { get { return "Structural Area Element"; } }
    }
}
