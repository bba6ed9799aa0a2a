/*
 * Wraps SAPTargetForceOptions, the nonlinear target force options, as goo named
 * TargetForceOptions.
 */
using Grasshopper.Kernel.Types;

namespace ZenviNia.GH.Structure
{
    public class GH_TargetForceOptions : GH_GG_Goo<ZenviNia.Structure.SAP.SAPTargetForceOptions>
    {
        public GH_TargetForceOptions() { }
        public GH_TargetForceOptions(ZenviNia.Structure.SAP.SAPTargetForceOptions a) : base(a) { }
        /// <summary>
        /// Duplicate goes through the one-argument constructor, so the copy wraps the Value held
        /// now.
        /// </summary>
        public override IGH_Goo Duplicate() { return new GH_TargetForceOptions(Value); }
        public override string TypeName { get { return "TargetForceOptions"; } }
        public override string TypeDescription { get { return "Nonlinear Target Force Options"; } }
    }
}
