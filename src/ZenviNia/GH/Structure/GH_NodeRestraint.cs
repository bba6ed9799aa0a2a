/*
 * Carries a StructNodeRestraint between components as Restraint; casting and display come from
 * GH_GG_Goo, and Duplicate rewraps the current Value.
 */
using Grasshopper.Kernel.Types;

namespace ZenviNia.GH.Structure
{
    /// <summary>
    /// A node restraint.
    /// </summary>
    public class GH_NodeRestraint : GH_GG_Goo<ZenviNia.Structure.StructNodeRestraint>
    {
        /// <summary>
        /// The parameterless constructor hands a new StructNodeRestraint to the base rather than
        /// leaving the value unset.
        /// </summary>
        public GH_NodeRestraint() : base(new ZenviNia.Structure.StructNodeRestraint()) { }
        public GH_NodeRestraint(ZenviNia.Structure.StructNodeRestraint a) : base(a) { }
        public override IGH_Goo Duplicate() { return new GH_NodeRestraint(Value); }
        public override string TypeName { get { return "Restraint"; } }
        public override string TypeDescription { get { return "Node Restraint"; } }
    }
}
