/*
 * Goo wrapper for ResultSet1dElements results, passed between components as
 * StrResultSet1dElements.
 */
using Grasshopper.Kernel.Types;

namespace ZenviNia.GH.Structure
{
    public class GH_ResultSet1dElements : GH_GG_Goo<ZenviNia.Structure.Results.ResultSet1dElements>
    {
        /// <summary>
        /// The parameterless constructor creates a fresh ResultSet1dElements, so a goo made this
        /// way starts with a constructed result set rather than the base class default.
        /// </summary>
        public GH_ResultSet1dElements() : base(new ZenviNia.Structure.Results.ResultSet1dElements()) { }
        public GH_ResultSet1dElements(ZenviNia.Structure.Results.ResultSet1dElements a) : base(a) { }
        public override IGH_Goo Duplicate() { return new GH_ResultSet1dElements(Value); }
        public override string TypeName { get { return "StrResultSet1dElements"; } }
        public override string TypeDescription { get { return "Structural ResultSet1dElements"; } }
    }
}
