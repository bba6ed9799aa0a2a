using System.Linq;
using Grasshopper.Kernel.Types;

namespace ZenviNia.GH.Structure
{
    /// <summary>
    /// A node restraint; also taken from its text, one digit per direction X to ZZ,
    /// 1 fixed, 0 free ("111000").
    /// </summary>
    public class GH_NodeRestraint : GH_GG_Goo<ZenviNia.Structure.StructNodeRestraint>
    {
        public GH_NodeRestraint() : base(new ZenviNia.Structure.StructNodeRestraint()) { }
        public GH_NodeRestraint(ZenviNia.Structure.StructNodeRestraint a) : base(a) { }
        public override IGH_Goo Duplicate() { return new GH_NodeRestraint(Value); }
        public override string TypeName { get { return "Restraint"; } }
        public override string TypeDescription { get { return "Node Restraint"; } }
        public override bool CastFrom(object source)
        {
            string s = Unwrap(source) as string, f = StringTable.Get(11860), r = StringTable.Get(11858);
            if (s == null || s.Length != 6 || s.Any(c => c != f[0] && c != r[0]))
                return base.CastFrom(source);
            Value = new ZenviNia.Structure.StructNodeRestraint(s[0] == f[0], s[1] == f[0], s[2] == f[0], s[3] == f[0], s[4] == f[0], s[5] == f[0]);
            return true;
        }
    }
}
