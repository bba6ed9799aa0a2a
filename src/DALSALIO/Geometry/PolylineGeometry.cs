using Rhino.Geometry;

namespace ZenviNia
{
    /// <summary>
    /// Polyline helpers.
    /// </summary>
    internal static class PolylineGeometry
    {
        /// <summary>
        /// The plane the polyline lies in (within tol); Plane.Unset when it is not planar.
        /// </summary>
        internal static Plane getPlaneFromPline(Polyline pl, double tol)
        {
            return pl != null && new PolylineCurve(pl).TryGetPlane(out Plane p, tol) ? p : Plane.Unset;
        }
    }
}
