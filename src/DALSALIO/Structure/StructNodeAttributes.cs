using System.Drawing;
using Rhino.Geometry;
using ZenviNia.Structure.SAP;

namespace ZenviNia.Structure
{
    /// <summary>
    /// What the point attribute components give a node: name, restraint, spring support (its
    /// stiffnesses, and the id of the point spring property they came from), point mass, local
    /// axis (mLocalAxisSupport: the support acts in it), the lowest id to give and the merge
    /// number.
    /// </summary>
    public class StructNodeAttributes : IStructNodeAtts
    {
        public string Name { get; set; } = "";
        public StructNodeRestraint Restraint { get; set; }
        public StructNodeSupport SupportStiffness { get; set; }
        public Color Color { get; set; } = Color.Empty;
        public int ConstraintAxis { get; set; }
        internal int mPointSpringProp;
        internal SAPPointMass PointMass;
        internal Plane mPlane = Plane.Unset;
        internal bool mLocalAxisSupport;
        internal int mLowID = 1, mMerge;
    }
}
