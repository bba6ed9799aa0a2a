/*
 * Each command asks the user for geometry through pick, sorts it into curves and points, and hands
 * both lists to build. build moves them from CAD into model units, makes frames from the curves
 * and then nodes at the points, all against the same registry tolerance, and finally redraws the
 * whole model. A failed or cancelled pick ends the command before the model is touched, with that
 * Result returned as an int.
 */
using System.Collections.Generic;
using Rhino;
using Rhino.Commands;
using Rhino.DocObjects;
using Rhino.Geometry;
using Rhino.Input.Custom;
using ZenviNia.Structure;

namespace ZenviNia
{
    /// <summary>
    /// Commands that make model nodes and elements from Rhino geometry the user picks (CAD units,
    /// turned into model units), then draw the model: an element along each curve or mesh edge,
    /// between nodes at its ends, and a node at each point. Nodes within the model's tolerance
    /// are shared, and an edge whose end nodes are already joined makes no second element.
    /// </summary>
    internal static class ssiUtilGenNodes
    {
        internal static int generateElemsFromCurvesAndPoints()
        {
            List<GeometryBase> picked;
            Result r = pick("Select curves and points for elements", ObjectType.Curve | ObjectType.Point, out picked);
            if (r != Result.Success)
                return (int)r;
            List<Curve> curves = new List<Curve>();
            List<Point3d> points = new List<Point3d>();
            foreach (GeometryBase g in picked)
            {
                // The pick filter only lets curves and points through, so anything that is not a
                // Curve is read as a Point.
                if (g is Curve)
                    curves.Add((Curve)g);
                else
                    points.Add(((Point)g).Location);
            }
            return build(curves, points);
        }

        internal static int generateElemsFromMesh()
        {
            List<GeometryBase> picked;
            Result r = pick("Select meshes for elements", ObjectType.Mesh, out picked);
            if (r != Result.Success)
                return (int)r;
            List<Curve> edges = new List<Curve>();
            foreach (Mesh m in picked)
                foreach (MeshFace f in m.Faces)
                {
                    // A triangular mesh face repeats its third vertex in D, so C == D gives three
                    // corners. A triangle A,B,C then yields edges AB, BC, CA, while a quad yields
                    // four edges.
                    int[] v = f.C == f.D ? new[] { f.A, f.B, f.C } : new[] { f.A, f.B, f.C, f.D };
                    for (int i = 0; i < v.Length; i++)
                        edges.Add(new LineCurve(m.Vertices[v[i]], m.Vertices[v[(i + 1) % v.Length]]));
                }
            return build(edges, new List<Point3d>());
        }

        internal static int generateNodes()
        {
            List<GeometryBase> picked;
            Result r = pick("Select points for nodes", ObjectType.Point, out picked);
            if (r != Result.Success)
                return (int)r;
            return build(new List<Curve>(), picked.ConvertAll(g => ((Point)g).Location));
        }

        static Result pick(string prompt, ObjectType filter, out List<GeometryBase> picked)
        {
            picked = new List<GeometryBase>();
            GetObject go = new GetObject();
            go.SetCommandPrompt(prompt);
            go.GeometryFilter = filter;
            // At least one object is required, and 0 sets no upper limit.
            go.GetMultiple(1, 0);
            if (go.CommandResult() != Result.Success)
                return go.CommandResult();
            for (int i = 0; i < go.ObjectCount; i++)
                picked.Add(go.Object(i).Object().Geometry.Duplicate());
            return Result.Success;
        }

        static int build(List<Curve> curves, List<Point3d> points)
        {
            StructureAnalysisModel model = DocModel.Current;
            double tol = model.ModelRegistry.mdTol;
            foreach (Curve c in curves)
                c.Transform(GGRhino.GGRhino.mXformFromCAD);
            model.CreateFramesFromCurves(curves, true, tol);
            // id is passed by ref to every findStructNode call, so each lookup continues from the
            // id left by the previous point.
            int id = 1;
            bool found;
            foreach (Point3d p in points)
            {
                Point3d pt = p;
                pt.Transform(GGRhino.GGRhino.mXformFromCAD);
                model.ModelRegistry.findStructNode(pt, ref id, tol, out found);
            }
            // DrawAll's Result becomes the command's int return value.
            return (int)model.DrawAll(RhinoDoc.ActiveDoc);
        }
    }
}
