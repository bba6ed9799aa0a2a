/*
 * Carries one SapShellMaterialLayer, a material layer of a shell, as Grasshopper goo named
 * ShellLayer, and Duplicate makes a new wrapper around the current Value.
 */
using Grasshopper.Kernel.Types;

namespace ZenviNia.GH.Structure
{
    public class GH_ShellMaterialLayer : GH_GG_Goo<ZenviNia.Structure.SAP.SapShellMaterialLayer>
    {
        public GH_ShellMaterialLayer() { }
        public GH_ShellMaterialLayer(ZenviNia.Structure.SAP.SapShellMaterialLayer a) : base(a) { }
        public override IGH_Goo Duplicate() { return new GH_ShellMaterialLayer(Value); }
        public override string TypeName { get { return "ShellLayer"; } }
        public override string TypeDescription { get { return "Shell Material Layer"; } }
    }
}
