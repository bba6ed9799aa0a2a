/*
 * Describes how output stations are placed along a frame. Placement is set either by a minimum
 * station count or by a maximum spacing, plus two flags for adding stations at intersections with
 * other elements and at concentrated loads.
 */
namespace ZenviNia.Structure.SAP
{
    public class StationsFrame
    {
        public int MinStations = 9;
        /// <summary>
        /// NaN marks that no spacing was given, and ToString uses it to choose count mode.
        /// </summary>
        public double MaxSpacing = double.NaN;
        public bool IntersectionsWithOtherElements = true;
        public bool ConcentratedLoadLocations = true;
        public StationsFrame(double maxSpacing, bool intersections, bool concentrated)
        {
            MaxSpacing = maxSpacing;
            IntersectionsWithOtherElements = intersections;
            ConcentratedLoadLocations = concentrated;
        }
        /// <summary>
        /// This form leaves MaxSpacing as NaN, so the station count applies.
        /// </summary>
        public StationsFrame(int minStationsCount, bool intersections, bool concentrated)
        {
            MinStations = minStationsCount;
            IntersectionsWithOtherElements = intersections;
            ConcentratedLoadLocations = concentrated;
        }

        /// <summary>
        /// For example, spacing 0.5 with both flags true gives "Maximum Spacing\t0.5\tIntersections
        /// With Other Elements\tYes\tConcentrated Loads\tYes".
        /// </summary>
        public override string ToString()
        {
            return (double.IsNaN(MaxSpacing) ? "Minimum Stations\t" + MinStations.ToString() : "Maximum Spacing\t" + MaxSpacing.ToString()) + "\tIntersections With Other Elements\t" + (IntersectionsWithOtherElements ? "Yes" : "No") + "\tConcentrated Loads\t" + (ConcentratedLoadLocations ? "Yes" : "No");
        }
    }
}
