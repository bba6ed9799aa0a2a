/*
 * Grasshopper goo holding a StructNodeSupport, the node support stiffness, labelled NodeSupport;
 * Duplicate hands the current Value to a fresh wrapper.
 */
using Grasshopper.Kernel.Types;

namespace ZenviNia.GH.Structure
{
    public class GH_NodeSupport : GH_GG_Goo<ZenviNia.Structure.StructNodeSupport>
    {
        public GH_NodeSupport() { }
        public GH_NodeSupport(ZenviNia.Structure.StructNodeSupport a) : base(a) { }
        public override IGH_Goo Duplicate() { return new GH_NodeSupport(Value); }
        public override string TypeName { get { return "NodeSupport"; } }
        public override string TypeDescription { get { return "Node Support Stiffness"; } }
    }
}
