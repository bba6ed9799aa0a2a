/*
 * Carries frame element attributes, a StructCurveElemAtts, between components as FrameAtts;
 * casting and display come from GH_GG_Goo.
 */
using Grasshopper.Kernel.Types;

namespace ZenviNia.GH.Structure
{
    public class GH_BeamAtts : GH_GG_Goo<ZenviNia.Structure.Elements.StructElem.StructCurveElemAtts>
    {
        /// <summary>
        /// The parameterless constructor hands a new StructCurveElemAtts to the base constructor
        /// rather than leaving the value unset.
        /// </summary>
        public GH_BeamAtts() : base(new ZenviNia.Structure.Elements.StructElem.StructCurveElemAtts()) { }
        public GH_BeamAtts(ZenviNia.Structure.Elements.StructElem.StructCurveElemAtts a) : base(a) { }
        public override IGH_Goo Duplicate() { return new GH_BeamAtts(Value); }
        public override string TypeName { get { return "FrameAtts"; } }
        public override string TypeDescription { get { return "Frame Element Attributes"; } }
    }
}
