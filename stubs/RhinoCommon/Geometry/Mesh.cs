// Stand-in for RhinoCommon's Rhino.Geometry.Mesh, MeshFace, MeshingParameters and the mesh lists
// (Rhino.Geometry.Collections.MeshVertexList, MeshFaceList, MeshVertexColorList). Vertices are
// single precision as in Rhino.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Rhino.Geometry.Collections;

namespace Rhino.Geometry
{
    /// <summary>A triangle (D equal to C) or a quad of vertex indices.</summary>
    public struct MeshFace
    {
        public MeshFace(int a, int b, int c) : this(a, b, c, c) { }
        public MeshFace(int a, int b, int c, int d) : this() { A = a; B = b; C = c; D = d; }
        public int A { get; set; }
        public int B { get; set; }
        public int C { get; set; }
        public int D { get; set; }
    }

    /// <summary>Presets only: faces are planar here, so meshing is exact whatever the settings.</summary>
    public class MeshingParameters
    {
        /// <summary>
        /// Coarse and Minimal give identical empty settings here, unlike RhinoCommon, where the two
        /// presets carry different meshing densities; RelativeTolerance is stored, but
        /// CreateFromBrep in this stub never reads it.
        /// </summary>
        public static MeshingParameters Coarse { get { return new MeshingParameters(); } }
        public static MeshingParameters Minimal { get { return new MeshingParameters(); } }
        public double RelativeTolerance { get; set; }
    }

    public class Mesh : GeometryBase
    {
        public Mesh() { Vertices = new MeshVertexList(); Faces = new MeshFaceList(); VertexColors = new MeshVertexColorList(); }
        public MeshVertexList Vertices { get; private set; }
        public MeshFaceList Faces { get; private set; }
        public MeshVertexColorList VertexColors { get; private set; }
        public override bool IsValid { get { return Faces.Count > 0 && Faces.All(f => new[] { f.A, f.B, f.C, f.D }.All(i => i >= 0 && i < Vertices.Count)); } }

        public void Append(Mesh other)
        {
            if (other == null) return;
            int n = Vertices.Count;
            Vertices.AddRange(other.Vertices);
            foreach (var f in other.Faces) Faces.AddFace(f.A + n, f.B + n, f.C + n, f.D + n);
            VertexColors.AddRange(other.VertexColors);
        }
        public Mesh DuplicateMesh() { var m = new Mesh(); m.Append(this); return m; }
        public override GeometryBase Duplicate() { return DuplicateMesh(); }
        public override bool Transform(Transform xform)
        {
            for (int i = 0; i < Vertices.Count; i++) Vertices[i] = (Point3f)(xform * (Point3d)Vertices[i]);
            return true;
        }
        internal override IEnumerable<Point3d> BoxPoints() { return Vertices.Select(p => (Point3d)p); }

        /// <summary>One mesh per brep face: a triangle or quad face as it is, larger polygons
        /// (with their holes) triangulated.</summary>
        public static Mesh[] CreateFromBrep(Brep brep, MeshingParameters meshingParameters)
        {
            // The meshingParameters argument is ignored here, whereas RhinoCommon meshes each face
            // according to those settings.
            if (brep == null) return null;
            var r = new List<Mesh>();
            foreach (var f in brep.m_faces)
            {
                var m = new Mesh();
                if (f.m_loops.Count == 1 && f.m_loops[0].Length <= 4)
                {
                    foreach (var p in f.m_loops[0]) m.Vertices.Add(p);
                    if (f.m_loops[0].Length == 3) m.Faces.AddFace(0, 1, 2); else m.Faces.AddFace(0, 1, 2, 3);
                }
                else
                {
                    var tris = new List<int[]>();
                    foreach (var p in Polygon.Triangulate(f.m_plane, f.m_loops.Select(l => (IList<Point3d>)l).ToList(), tris)) m.Vertices.Add(p);
                    foreach (var t in tris) m.Faces.AddFace(t[0], t[1], t[2]);
                }
                r.Add(m);
            }
            return r.ToArray();
        }
    }
}

namespace Rhino.Geometry.Collections
{
    public class MeshVertexList : List<Point3f>
    {
        public int Add(Point3d vertex) { base.Add((Point3f)vertex); return Count - 1; }
    }

    public class MeshFaceList : IEnumerable<MeshFace>
    {
        readonly List<MeshFace> m_faces = new List<MeshFace>();
        public int Count { get { return m_faces.Count; } }
        public int AddFace(MeshFace face) { m_faces.Add(face); return m_faces.Count - 1; }
        public int AddFace(int a, int b, int c) { return AddFace(new MeshFace(a, b, c)); }
        public int AddFace(int a, int b, int c, int d) { return AddFace(new MeshFace(a, b, c, d)); }
        public MeshFace GetFace(int index) { return m_faces[index]; }
        public IEnumerator<MeshFace> GetEnumerator() { return m_faces.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public class MeshVertexColorList : List<Color>
    {
    }
}
