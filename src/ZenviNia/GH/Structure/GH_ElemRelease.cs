using System.Linq;
using Grasshopper.Kernel.Types;

namespace ZenviNia.GH.Structure
{
    /// <summary>
    /// A frame end release; also taken from its text, one letter per direction x to zz,
    /// R released, F fixed ("FFFRRR").
    /// </summary>
    public class GH_ElemRelease : GH_GG_Goo<ZenviNia.Structure.Elements.StructElementRelease>
    {
        public GH_ElemRelease() : base(new ZenviNia.Structure.Elements.StructElementRelease()) { }
        public GH_ElemRelease(ZenviNia.Structure.Elements.StructElementRelease a) : base(a) { }
        public override IGH_Goo Duplicate() { return new GH_ElemRelease(Value); }
        public override string TypeName { get { return "Release"; } }
        public override string TypeDescription { get { return "Frame End Release"; } }
        public override bool CastFrom(object source)
        {
            string s = Unwrap(source) as string;
            if (s == null || s.Length != 6 || s.Any(c => c != 'R' && c != 'F'))
                return base.CastFrom(source);
            Value = new ZenviNia.Structure.Elements.StructElementRelease(s[0] == 'R', s[1] == 'R', s[2] == 'R', s[3] == 'R', s[4] == 'R', s[5] == 'R');
            return true;
        }
    }
}
