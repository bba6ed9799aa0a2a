/*
 * Goo for a single SAPGridLine, exchanged as GridLine; Duplicate builds a new GH_StructGridLine
 * from the current Value through the one-argument constructor.
 */
using Grasshopper.Kernel.Types;

namespace ZenviNia.GH.Structure
{
    public class GH_StructGridLine : GH_GG_Goo<ZenviNia.Structure.SAP.SAPGridLine>
    {
        public GH_StructGridLine() { }
        public GH_StructGridLine(ZenviNia.Structure.SAP.SAPGridLine a) : base(a) { }
        public override IGH_Goo Duplicate() { return new GH_StructGridLine(Value); }
        public override string TypeName { get { return "GridLine"; } }
        public override string TypeDescription { get { return "Grid Line"; } }
    }
}
