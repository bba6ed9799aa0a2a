/*
 * Carries a ResultSet1dElementForces, a result set of 1D element forces, through Grasshopper as
 * goo named StrResultSet1dElementForces.
 */
using Grasshopper.Kernel.Types;

namespace ZenviNia.GH.Structure
{
    public class GH_ResultSet1dElementForces : GH_GG_Goo<ZenviNia.Structure.Results.ResultSet1dElementForces>
    {
        /// <summary>
        /// Unlike the one in GH_ResultSet1dElements, this parameterless constructor supplies no
        /// starting value, so the initial value is whatever the base class gives.
        /// </summary>
        public GH_ResultSet1dElementForces() { }
        public GH_ResultSet1dElementForces(ZenviNia.Structure.Results.ResultSet1dElementForces a) : base(a) { }
        public override IGH_Goo Duplicate() { return new GH_ResultSet1dElementForces(Value); }
        public override string TypeName { get { return "StrResultSet1dElementForces"; } }
        public override string TypeDescription { get { return "Structural ResultSet1dElementForces"; } }
    }
}
