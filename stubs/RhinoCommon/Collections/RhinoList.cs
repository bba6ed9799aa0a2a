// Stand-in for RhinoCommon's Rhino.Collections (RhinoList<T>, Point3dList, CurveList) and
// Rhino.Geometry.Polyline (a point list whose consecutive points are its segments).
using System;
using System.Collections.Generic;
using System.Linq;
using Rhino.Geometry;

namespace Rhino.Collections
{
    public class RhinoList<T> : List<T>
    {
        public RhinoList() { }
        public RhinoList(int initialCapacity) : base(initialCapacity) { }
        public RhinoList(IEnumerable<T> collection) : base(collection) { }
    }

    public class Point3dList : RhinoList<Point3d>
    {
        public Point3dList() { }
        public Point3dList(int initialCapacity) : base(initialCapacity) { }
        public Point3dList(IEnumerable<Point3d> collection) : base(collection) { }
        public void Transform(Transform xform) { for (int i = 0; i < Count; i++) this[i] = xform * this[i]; }
    }

    public class CurveList : RhinoList<Curve>
    {
        public CurveList() { }
        public CurveList(IEnumerable<Curve> collection) : base(collection) { }
    }
}

namespace Rhino.Geometry
{
    public class Polyline : Rhino.Collections.Point3dList
    {
        public Polyline() { }
        public Polyline(int initialCapacity) : base(initialCapacity) { }
        public Polyline(IEnumerable<Point3d> collection) : base(collection) { }

        /// <summary>
        /// Unlike RhinoCommon, where a valid polyline must also have no zero-length segment, this
        /// stub only checks for two or more points that are each valid.
        /// </summary>
        public bool IsValid { get { return Count >= 2 && this.All(p => p.IsValid); } }
        public bool IsClosed { get { return Count >= 4 && this[0].DistanceTo(this[Count - 1]) <= RhinoMath.ZeroTolerance; } }
        public int SegmentCount { get { return Math.Max(0, Count - 1); } }
        public double Length { get { double l = 0; for (int i = 1; i < Count; i++) l += this[i - 1].DistanceTo(this[i]); return l; } }
        internal Line SegmentAt(int index) { return new Line(this[index], this[index + 1]); }
        /// <summary>Parameter i is vertex i; fractions run along the segments.</summary>
        public Point3d PointAt(double t)
        {
            if (Count == 0) return Point3d.Unset;
            int i = (int)Math.Floor(t);
            if (i < 0) i = 0;
            if (i >= SegmentCount) i = Math.Max(0, SegmentCount - 1);
            return Count == 1 ? this[0] : SegmentAt(i).PointAt(t - i);
        }
    }
}
