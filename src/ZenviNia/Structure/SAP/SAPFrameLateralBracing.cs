/*
 * Holds a frame lateral-bracing setting: uniform or varying, a top/bottom location, two distances,
 * and whether those distances are relative or absolute. ToString renders all of it as a one-line
 * summary.
 */
using ETABSv1;
using Rhino.Geometry;

namespace ZenviNia.Structure.SAP
{
    public class SAPFrameLateralBracing
    {
        public enum BraceLocation { TOP = 0, BOTTOM = 1, TOP_BOTTOM = 2 }
        internal bool UniformBracing;
        internal BraceLocation Location;
        public double mDistance1;
        public double mDistance2;
        internal bool RelativeDistance;
        public SAPFrameLateralBracing() { }
        public SAPFrameLateralBracing(bool uniformBracing, BraceLocation location, double distance1, double distance2, bool relativeDistance)
        {
            UniformBracing = uniformBracing;
            Location = location;
            mDistance1 = distance1;
            mDistance2 = distance2;
            RelativeDistance = relativeDistance;
        }
        public override string ToString()
        {
            // Example: uniform bracing at TOP with distances 0 and 1, relative, gives "UniformTOP
            // Dist1: 0 Dist2: 1 Relative". No space separates the kind from the location.
            return (UniformBracing ? "Uniform" : "Varying") + Location.ToString() + " Dist1: " + mDistance1.ToString() + " Dist2: " + mDistance2.ToString() + (RelativeDistance ? " Relative" : " Absolute");
        }
    }
}
