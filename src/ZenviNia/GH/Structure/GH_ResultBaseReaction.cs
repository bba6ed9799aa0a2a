/*
 * Goo that carries a ResultBaseReaction result between components under the name
 * StrResultBaseReaction.
 */
using Grasshopper.Kernel.Types;

namespace ZenviNia.GH.Structure
{
    public class GH_ResultBaseReaction : GH_GG_Goo<ZenviNia.Structure.Results.ResultBaseReaction>
    {
        /// <summary>
        /// Unlike most wrappers here, the parameterless constructor starts from a newly constructed
        /// ResultBaseReaction instead of leaving the value to the base class.
        /// </summary>
        public GH_ResultBaseReaction() : base(new ZenviNia.Structure.Results.ResultBaseReaction()) { }
        public GH_ResultBaseReaction(ZenviNia.Structure.Results.ResultBaseReaction a) : base(a) { }
        public override IGH_Goo Duplicate() { return new GH_ResultBaseReaction(Value); }
        public override string TypeName { get { return "StrResultBaseReaction"; } }
        public override string TypeDescription { get { return "Structural ResultBaseReaction"; } }
    }
}
