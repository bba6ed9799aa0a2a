/*
 * Lets a SAPNodeSupportLink travel between components as goo under the type name SupportLink, with
 * Duplicate building a new wrapper around the current Value.
 */
using Grasshopper.Kernel.Types;

namespace ZenviNia.GH.Structure
{
    public class GH_NodeSupportLink : GH_GG_Goo<ZenviNia.Structure.SAP.SAPNodeSupportLink>
    {
        public GH_NodeSupportLink() { }
        public GH_NodeSupportLink(ZenviNia.Structure.SAP.SAPNodeSupportLink a) : base(a) { }
        public override IGH_Goo Duplicate() { return new GH_NodeSupportLink(Value); }
        public override string TypeName { get { return "SupportLink"; } }
        public override string TypeDescription { get { return "Point Support Link"; } }
    }
}
