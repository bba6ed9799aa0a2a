/*
 * Goo wrapper for a SAPPointMass, shown as PointMass; the parameterless constructor leaves the
 * initial value to the base class, and Duplicate rewraps Value.
 */
using Grasshopper.Kernel.Types;

namespace ZenviNia.GH.Structure
{
    public class GH_PointMass : GH_GG_Goo<ZenviNia.Structure.SAP.SAPPointMass>
    {
        public GH_PointMass() { }
        public GH_PointMass(ZenviNia.Structure.SAP.SAPPointMass a) : base(a) { }
        public override IGH_Goo Duplicate() { return new GH_PointMass(Value); }
        public override string TypeName { get { return "PointMass"; } }
        public override string TypeDescription { get { return "Point Mass"; } }
    }
}
