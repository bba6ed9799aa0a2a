using Grasshopper.Kernel.Types;
using Rhino.Geometry;

namespace ZenviNia.GH.Structure
{
    /// <summary>
    /// A node; it also casts to its point (CAD units).
    /// </summary>
    public class GH_Node : GH_GG_Goo<ZenviNia.Structure.IStructNode>
    {
        public GH_Node() { }
        public GH_Node(ZenviNia.Structure.IStructNode a) : base(a) { }
        public override IGH_Goo Duplicate() { return new GH_Node(Value); }
        public override string TypeName { get { return "Node"; } }
        public override string TypeDescription { get { return "Structural Node"; } }
        /// <summary>
        /// The node's location in CAD units.
        /// </summary>
        internal Point3d mPoint { get { return Value.Point; } }
        public override bool CastTo<Q>(out Q target)
        {
            object p = Value == null ? null : typeof(Q) == typeof(Point3d) ? (object)mPoint : typeof(Q) == typeof(GH_Point) ? new GH_Point(mPoint) : null;
            if (p == null)
                return base.CastTo(out target);
            target = (Q)p;
            return true;
        }
    }
}
