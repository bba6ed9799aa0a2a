/*
 * Adds an axis choice and a coordinate-system name to a list-based constraint. Unless a
 * constructor sets them, the axis is AUTO and the system name is "Global".
 */
using ETABSv1;
using Rhino.Geometry;
using ZenviNia.Structure.StructLists;

namespace ZenviNia.Structure.SAP
{
    public class SAPConstraintAxis: SAPConstraint
    {
        public enum AXIS { X = 0, Y = 1, Z = 2, AUTO = 3 }
        internal AXIS Axis = AXIS.AUTO;
        internal string AxisName = "Global";
        public SAPConstraintAxis() : base() { }
        protected SAPConstraintAxis(string name): base(name) { Axis = AXIS.AUTO; AxisName = "Global"; }
        protected SAPConstraintAxis(string name, ZenviNia.Structure.StructLists.StructList listNodes) : base(name, listNodes) { Axis = AXIS.AUTO; AxisName = "Global"; }
        public SAPConstraintAxis(string name, ZenviNia.Structure.StructLists.StructList listNodes, AXIS axis, IStructAxis coordSys, bool replace) 
            : base(name, listNodes)
        {
            Axis = axis;
            // A null coordSys keeps "Global". This is the only constructor here that sets Replace;
            // the others keep the base default of true.
            if(coordSys != null)
                AxisName = coordSys.Name;
            Replace = replace;
        }
    }
}
