/*
 * Wraps the nested SAPShell.PROP_SHELL_MOD type, the shell property modifiers, as goo named
 * ShellPropModifiers; Duplicate rewraps the current Value.
 */
using Grasshopper.Kernel.Types;

namespace ZenviNia.GH.Structure
{
    public class GH_ShellPropMod : GH_GG_Goo<ZenviNia.Structure.SAP.SAPShell.PROP_SHELL_MOD>
    {
        public GH_ShellPropMod() { }
        public GH_ShellPropMod(ZenviNia.Structure.SAP.SAPShell.PROP_SHELL_MOD a) : base(a) { }
        public override IGH_Goo Duplicate() { return new GH_ShellPropMod(Value); }
        public override string TypeName { get { return "ShellPropModifiers"; } }
        public override string TypeDescription { get { return "Shell Property Modifiers"; } }
    }
}
