/*
 * Carries a SAPMassSource between components under the name MassSource; GH_GG_Goo supplies casting
 * and display, and Duplicate rewraps the current Value in a new goo.
 */
using Grasshopper.Kernel.Types;

namespace ZenviNia.GH.Structure
{
    public class GH_MassSource : GH_GG_Goo<ZenviNia.Structure.SAP.SAPMassSource>
    {
        public GH_MassSource() { }
        public GH_MassSource(ZenviNia.Structure.SAP.SAPMassSource a) : base(a) { }
        public override IGH_Goo Duplicate() { return new GH_MassSource(Value); }
        public override string TypeName { get { return "MassSource"; } }
        public override string TypeDescription { get { return "Mass Source"; } }
    }
}
