/*
 * Carries a SAPPointSpringProp through Grasshopper wires as goo, named PointSpring in the
 * interface.
 */
using Grasshopper.Kernel.Types;

namespace ZenviNia.GH.Structure
{
    public class GH_NodeSpringSupport : GH_GG_Goo<ZenviNia.Structure.SAP.SAPPointSpringProp>
    {
        public GH_NodeSpringSupport() { }
        public GH_NodeSpringSupport(ZenviNia.Structure.SAP.SAPPointSpringProp a) : base(a) { }
        /// <summary>
        /// A copy is a new wrapper built from the current Value by the one-argument constructor.
        /// </summary>
        public override IGH_Goo Duplicate() { return new GH_NodeSpringSupport(Value); }
        public override string TypeName { get { return "PointSpring"; } }
        public override string TypeDescription { get { return "Point Spring Property"; } }
    }
}
