using Rhino.Geometry;

namespace ZenviNia.Geometry
{
    /// <summary>
    /// Local axes of elements.
    /// </summary>
    internal static class ElementGeometry
    {
        /// <summary>
        /// Axes of an element at origin with its x axis towards xPoint. One local axis is turned
        /// towards orientPt when given, else along orientVector when valid, else along the
        /// default direction: axisVertical to dirVertical for an element parallel to vertical,
        /// axisOther to dirOther for any other. The axes are then turned rotation degrees about x.
        /// </summary>
        internal static Plane calcPlane(Point3d origin, Point3d xPoint, Point3d orientPt, Vector3d orientVector, double rotation,
            Vector3d vertical, Vector3d dirVertical, AXIS axisVertical, Vector3d dirOther, AXIS axisOther)
        {
            Vector3d x = xPoint - origin;
            if (!x.Unitize())
                return Plane.Unset;
            bool isVertical = x.IsParallelTo(vertical) != 0;
            AXIS axis = isVertical ? axisVertical : axisOther;
            Vector3d dir = orientPt.IsValid ? orientPt - origin : orientVector.IsValid ? orientVector : isVertical ? dirVertical : dirOther;
            dir -= (dir * x) * x;
            if (!dir.Unitize())
            {
                dir = isVertical ? dirVertical : dirOther;
                dir -= (dir * x) * x;
                if (!dir.Unitize())
                    return Plane.Unset;
            }
            Vector3d y = axis == AXIS.Y ? dir : Vector3d.CrossProduct(dir, x);
            if (rotation != 0)
                y.Transform(Transform.Rotation(rotation * ggBasic.DEGREES_TO_RADIANS, x, Point3d.Origin));
            return new Plane(origin, x, y);
        }
    }
}
