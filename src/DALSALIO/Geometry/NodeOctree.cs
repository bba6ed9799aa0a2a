using System;
using System.Collections.Generic;
using Rhino.Geometry;

namespace ZenviNia.Geometry
{
    /// <summary>
    /// Node ids by location: points within the tolerance of each other are the same node.
    /// Points are kept in cubic cells of the tolerance's size, so a lookup searches the 27 cells
    /// around the point.
    /// </summary>
    internal class NodeOctree
    {
        readonly double mTol;
        readonly Dictionary<Tuple<long, long, long>, List<KeyValuePair<int, Point3d>>> mCells = new Dictionary<Tuple<long, long, long>, List<KeyValuePair<int, Point3d>>>();

        internal NodeOctree(double tol)
        {
            mTol = tol > 0 ? tol : 1e-6;
        }

        /// <summary>
        /// The nodes lying in box or within the document's point tolerance of it.
        /// </summary>
        internal NodeOctree(IEnumerable<Structure.FrameSection> nodes, BoundingBox box) : this(Structure.StructureModel.DesignModel.pointTol)
        {
            foreach (Structure.FrameSection n in nodes)
            {
                Point3d p = n.mModelPt;
                if (p.X >= box.Min.X - mTol && p.Y >= box.Min.Y - mTol && p.Z >= box.Min.Z - mTol && p.X <= box.Max.X + mTol && p.Y <= box.Max.Y + mTol && p.Z <= box.Max.Z + mTol)
                    Add(n.ID, p);
            }
        }

        Tuple<long, long, long> Cell(Point3d p, int dx, int dy, int dz)
        {
            return Tuple.Create((long)Math.Floor(p.X / mTol) + dx, (long)Math.Floor(p.Y / mTol) + dy, (long)Math.Floor(p.Z / mTol) + dz);
        }

        internal void Add(int id, Point3d pt)
        {
            Tuple<long, long, long> c = Cell(pt, 0, 0, 0);
            if (!mCells.TryGetValue(c, out List<KeyValuePair<int, Point3d>> l))
                mCells[c] = l = new List<KeyValuePair<int, Point3d>>();
            l.Add(new KeyValuePair<int, Point3d>(id, pt));
        }

        /// <summary>The id of the nearest point within the tolerance of pt, or -1.</summary>
        internal int Find(Point3d pt)
        {
            int best = -1;
            double dist = mTol;
            for (int i = -1; i <= 1; i++)
                for (int j = -1; j <= 1; j++)
                    for (int k = -1; k <= 1; k++)
                        if (mCells.TryGetValue(Cell(pt, i, j, k), out List<KeyValuePair<int, Point3d>> l))
                            foreach (KeyValuePair<int, Point3d> kv in l)
                            {
                                double d = kv.Value.DistanceTo(pt);
                                if (d <= dist)
                                {
                                    best = kv.Key;
                                    dist = d;
                                }
                            }
            return best;
        }
    }
}
