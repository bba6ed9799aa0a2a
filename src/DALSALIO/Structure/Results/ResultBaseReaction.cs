/*
 * Holds one load case's total base reaction, three forces and three moments, together with a point
 * stored in Centre, as a ResultSet tied to no member IDs.
 */
using System.Collections.Generic;

using Rhino;
using Rhino.Geometry;
namespace ZenviNia.Structure.Results
{
    public class ResultBaseReaction : ResultSet
    {
        //总反力
        public double RX;
        public double RY;
        public double RZ;
        public double MX;
        public double MY;
        public double MZ;
        public Point3d Centre = new Point3d();
        public ResultBaseReaction()
        {

        }
        /// <summary>
        /// Passes a new empty list as IDs, so mIDs is not null for reactions built here.
        /// </summary>
        public ResultBaseReaction(string caseID, string result, string unit,
            double rx, double ry, double rz, double mx, double my, double mz,
            Point3d g)
            : base(new List<int>(), caseID, result, unit)
        {
            RX = rx; RY = ry; RZ = rz;
            MX = mx; MY = my; MZ = mz;
            Centre = g;
        }
    }
}
