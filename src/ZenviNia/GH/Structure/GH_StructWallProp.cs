/*
 * Carries a SAPShell as a wall property under the type name WallProp; Duplicate makes a new
 * GH_StructWallProp around the current Value.
 */
using Grasshopper.Kernel.Types;

namespace ZenviNia.GH.Structure
{
    public class GH_StructWallProp : GH_GG_Goo<ZenviNia.Structure.SAP.SAPShell>
    {
        public GH_StructWallProp() { }
        public GH_StructWallProp(ZenviNia.Structure.SAP.SAPShell a) : base(a) { }
        public override IGH_Goo Duplicate() { return new GH_StructWallProp(Value); }
        public override string TypeName { get { return "WallProp"; } }
        public override string TypeDescription { get { return "Wall Property"; } }
    }
}
