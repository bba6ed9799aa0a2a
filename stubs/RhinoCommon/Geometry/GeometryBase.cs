// Stand-in for RhinoCommon's Rhino.Runtime.CommonObject and Rhino.Geometry.GeometryBase (the
// base of every geometry object: transforms, bounding box), Rhino.Geometry.Point
// and the small geometry enums.
using System;
using System.Collections.Generic;
using Rhino.Geometry;

namespace Rhino.Runtime
{
    public abstract class CommonObject : IDisposable
    {
        public virtual bool IsValid { get { return true; } }
        /// <summary>
        /// Does nothing here, whereas RhinoCommon's Dispose releases the unmanaged object that
        /// backs the managed one.
        /// </summary>
        public void Dispose() { }
    }
}

namespace Rhino.Geometry
{
    public enum CurveEnd { None = 0, Start = 1, End = 2, Both = 3 }
    public enum CurveExtensionStyle { Line = 0, Arc = 1, Smooth = 2 }
    public enum LoftType { Normal = 0, Loose = 1, Tight = 2, Straight = 3, Developable = 4, Uniform = 5 }
    public enum BrepSolidOrientation { Unknown = -1, None = 0, Outward = 1, Inward = 2 }
    public enum ComponentIndexType { InvalidType = 0, BrepVertex = 1, BrepEdge = 2, BrepFace = 3, BrepTrim = 4, BrepLoop = 5, MeshVertex = 11, MeshFace = 13 }

    public struct ComponentIndex
    {
        public ComponentIndex(ComponentIndexType type, int index) { ComponentIndexType = type; Index = index; }
        public ComponentIndexType ComponentIndexType { get; private set; }
        public int Index { get; private set; }
        public static ComponentIndex Unset { get { return new ComponentIndex(ComponentIndexType.InvalidType, -1); } }
    }

    public abstract class GeometryBase : Rhino.Runtime.CommonObject
    {
        public abstract bool Transform(Transform xform);
        public bool Rotate(double angleRadians, Vector3d rotationAxis, Point3d rotationCenter) { return Transform(Geometry.Transform.Rotation(angleRadians, rotationAxis, rotationCenter)); }
        public bool Scale(double scaleFactor) { return Transform(Geometry.Transform.Scale(Point3d.Origin, scaleFactor)); }

        // Points that span the geometry; the bounding box is taken over them.
        internal abstract IEnumerable<Point3d> BoxPoints();
        /// <summary>
        /// The accurate flag is ignored, so the box is always the tight box of BoxPoints; in
        /// RhinoCommon, false may return a faster, looser box.
        /// </summary>
        public BoundingBox GetBoundingBox(bool accurate) { return new BoundingBox(BoxPoints()); }

        public abstract GeometryBase Duplicate();
    }

    public class Point : GeometryBase
    {
        public Point(Point3d location) { Location = location; }
        public Point3d Location { get; set; }
        public override bool IsValid { get { return Location.IsValid; } }
        public override bool Transform(Transform xform) { Location = xform * Location; return true; }
        internal override IEnumerable<Point3d> BoxPoints() { yield return Location; }
        public override GeometryBase Duplicate() { return new Point(Location); }
    }
}
