/*
 * Wraps the nested StructPropSec.Parameters type, the frame property parameters, as Grasshopper
 * goo typed FramePropParams.
 */
using Grasshopper.Kernel.Types;

namespace ZenviNia.GH.Structure
{
    public class GH_StructPropSecParams : GH_GG_Goo<ZenviNia.Structure.Props.StructPropSec.Parameters>
    {
        public GH_StructPropSecParams() { }
        public GH_StructPropSecParams(ZenviNia.Structure.Props.StructPropSec.Parameters a) : base(a) { }
        /// <summary>
        /// The copy is a new GH_StructPropSecParams built from the current Value.
        /// </summary>
        public override IGH_Goo Duplicate() { return new GH_StructPropSecParams(Value); }
        public override string TypeName { get { return "FramePropParams"; } }
        public override string TypeDescription { get { return "Frame Property Parameters"; } }
    }
}
