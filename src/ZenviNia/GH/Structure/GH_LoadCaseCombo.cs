/*
 * Carries a StructLoadCaseCombination inside the GH_LoadAggregate goo, with its own names,
 * duplication and a narrower cast.
 */
using Grasshopper.Kernel.Types;
using ZenviNia.Structure.StructLoads;

namespace ZenviNia.GH.Structure
{
    /// <summary>
    /// A load combination; it stays one when taken as a GH_LoadAggregate.
    /// </summary>
    public class GH_LoadCaseCombo : GH_LoadAggregate
    {
        public GH_LoadCaseCombo() { }
        public GH_LoadCaseCombo(StructLoadCaseCombination a) : base(a) { }
        /// <summary>
        /// The value is taken as a StructLoadCaseCombination, so a value of any other aggregate
        /// type becomes null in the copy.
        /// </summary>
        public override IGH_Goo Duplicate() { return new GH_LoadCaseCombo(Value as StructLoadCaseCombination); }
        public override string TypeName { get { return "LoadCombination"; } }
        public override string TypeDescription { get { return "Load Combination"; } }
        /// <summary>
        /// Refuses any source whose inner value is not a combination, such as a plain load
        /// aggregate, before the inherited cast runs.
        /// </summary>
        public override bool CastFrom(object source) { return Unwrap(source) is StructLoadCaseCombination && base.CastFrom(source); }
    }
}
