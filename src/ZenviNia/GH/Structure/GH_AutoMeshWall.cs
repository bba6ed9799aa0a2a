/*
 * Carries the AutoMeshWall settings nested in SAPArea between components as WallAutoMesh; casting
 * and display come from GH_GG_Goo, and Duplicate rewraps the current Value.
 */
using Grasshopper.Kernel.Types;

namespace ZenviNia.GH.Structure
{
    public class GH_AutoMeshWall : GH_GG_Goo<ZenviNia.Structure.SAP.SAPArea.AutoMeshWall>
    {
        public GH_AutoMeshWall() { }
        public GH_AutoMeshWall(ZenviNia.Structure.SAP.SAPArea.AutoMeshWall a) : base(a) { }
        public override IGH_Goo Duplicate() { return new GH_AutoMeshWall(Value); }
        public override string TypeName { get { return "WallAutoMesh"; } }
        public override string TypeDescription { get { return "Wall Automatic Mesh"; } }
    }
}
