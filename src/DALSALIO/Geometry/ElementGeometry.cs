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

        /// <summary>
        /// The curve as a polyline: its own vertices, else sqrt(length / tol) points along it, which
        /// keeps a circle within tol.
        /// </summary>
        internal static Polyline toPolyline(Curve crv, double tol)
        {
            Polyline pl;
            if (crv.TryGetPolyline(out pl))
                return pl;
            int n = (int)System.Math.Min(1024, System.Math.Max(8, System.Math.Ceiling(System.Math.Sqrt(crv.GetLength() / tol))));
            pl = new Polyline();
            for (int i = 0; i <= n; i++)
                pl.Add(crv.PointAtNormalizedLength((double)i / n));
            return pl;
        }

        /// <summary>
        /// Axes of a member along crv at parameter t (x along the tangent) with the element rules:
        /// towards orientPt when valid, else by the default directions, turned by rotation degrees.
        /// </summary>
        internal static Plane planeAt(double t, Point3d orientPt, double rotation, Curve crv)
        {
            Point3d o = crv.PointAt(t);
            return calcPlane(o, o + crv.TangentAt(t), orientPt, Vector3d.Unset, rotation, Vector3d.ZAxis, Vector3d.XAxis, AXIS.Y, Vector3d.ZAxis, AXIS.Z);
        }
    }
}
