/*
 * Carries a SAPGridAxis between components as goo of type GridSystem; Duplicate makes a new
 * GH_StructAxis around the current Value.
 */
using Grasshopper.Kernel.Types;

namespace ZenviNia.GH.Structure
{
    public class GH_StructAxis : GH_GG_Goo<ZenviNia.Structure.SAP.SAPGridAxis>
    {
        public GH_StructAxis() { }
        public GH_StructAxis(ZenviNia.Structure.SAP.SAPGridAxis a) : base(a) { }
        public override IGH_Goo Duplicate() { return new GH_StructAxis(Value); }
        public override string TypeName { get { return "GridSystem"; } }
        public override string TypeDescription { get { return "Grid System"; } }
    }
}
