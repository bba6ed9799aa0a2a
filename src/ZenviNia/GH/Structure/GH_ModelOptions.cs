/*
 * Wraps SAP model options as Grasshopper goo so they can pass between components. Each constructor
 * supplies a value, so ToString can hand off to it, and the wrapper always reports itself as
 * valid.
 */
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;

namespace ZenviNia.GH.Structure
{
    public class GH_ModelOptions : GH_Goo<ZenviNia.Structure.SAP.SAPModelOptions>
    {
        public GH_ModelOptions() : base(new ZenviNia.Structure.SAP.SAPModelOptions()) { }
        public GH_ModelOptions(ZenviNia.Structure.SAP.SAPModelOptions a) : base(a) { }
        /// <summary>
        /// Takes the source's existing Value rather than building new options, and Duplicate goes
        /// through this constructor.
        /// </summary>
        public GH_ModelOptions(GH_ModelOptions a) : base(a.Value) { }
        public override string ToString()
        {
            return Value.ToString();
        }
        public override IGH_Goo Duplicate()
        {
            return new GH_ModelOptions(this);
        }
        public override bool IsValid { get { return true; } }
        public override string TypeDescription { get { return "File Options"; } }
        public override string TypeName { get { return "FileOpt"; } }
    }
}
