using System.Drawing;
using Rhino;
using Rhino.DocObjects;
using Rhino.Geometry;

namespace ZenviNia.GGRhino
{
    /// <summary>
    /// Link between the model, held in metres, and the Rhino document: unit scales and
    /// transforms to and from CAD units, and layers.
    /// </summary>
    internal static class GGRhino
    {
        internal static double mScaleToCAD = 1.0, mScaleFromCAD = 1.0;
        internal static Transform mXformToCAD = Transform.Identity, mXformFromCAD = Transform.Identity;

        /// <summary>
        /// Opens the plug-in's toolbar file (the .rui beside its assembly); false when there is none.
        /// </summary>
        internal static bool LoadPlugInToolbarCollection()
        {
            return RhinoApp.ToolbarFiles.Open(System.IO.Path.ChangeExtension(typeof(GGRhino).Assembly.Location, ".rui")) != null;
        }

        /// <summary>
        /// Reads the document's length unit and sets the scales; false when no document is open,
        /// which leaves them as they were.
        /// </summary>
        internal static bool setScales()
        {
            RhinoDoc doc = RhinoDoc.ActiveDoc;
            if (doc == null)
                return false;
            mScaleToCAD = Units.mLengthConversion[(int)Units.Convert(doc.ModelUnitSystem)];
            mScaleFromCAD = 1.0 / mScaleToCAD;
            mXformToCAD = Transform.Scale(Point3d.Origin, mScaleToCAD);
            mXformFromCAD = Transform.Scale(Point3d.Origin, mScaleFromCAD);
            return true;
        }

        /// <summary>
        /// The factor from document units to metres, read afresh from the document.
        /// </summary>
        internal static double getScaleFromCAD()
        {
            setScales();
            return mScaleFromCAD;
        }

        /// <summary>
        /// A surface lofted through the section curves in order; null when the loft fails.
        /// </summary>
        internal static Brep loftCurves(System.Collections.Generic.List<Curve> curves, double tol)
        {
            Brep[] b = Brep.CreateFromLoft(curves, Point3d.Unset, Point3d.Unset, LoftType.Normal, false);
            return b != null && b.Length > 0 ? b[0] : null;
        }

        internal static Layer findLayer(string name, Layer parent, bool create)
        {
            return findLayer(name, parent, create, Color.Empty);
        }

        /// <summary>
        /// The layer of that name under parent (or at the top when parent is null); when it does
        /// not exist it is added if create is set, with the colour when one is given, else null.
        /// </summary>
        internal static Layer findLayer(string name, Layer parent, bool create, Color col)
        {
            RhinoDoc doc = RhinoDoc.ActiveDoc;
            if (doc == null)
                return null;
            string path = parent == null ? name : parent.FullPath + "::" + name;
            int index = doc.Layers.FindByFullPath(path, -1);
            if (index < 0)
            {
                if (!create)
                    return null;
                Layer layer = new Layer { Name = name };
                if (parent != null)
                    layer.ParentLayerId = parent.Id;
                if (!col.IsEmpty)
                    layer.Color = col;
                index = doc.Layers.Add(layer);
                if (index < 0)
                    return null;
            }
            return doc.Layers[index];
        }

        /// <summary>
        /// Colours the layers directly under parent along a contour scale, blue at from to red at
        /// to (0 to 1 spans the scale), in the order the layers were made.
        /// </summary>
        internal static void contourSubLayers(RhinoDoc doc, Layer parent, bool quiet, double from, double to)
        {
            if (doc == null || parent == null)
                return;
            System.Collections.Generic.List<Layer> subs = new System.Collections.Generic.List<Layer>();
            for (int i = 0; doc.Layers[i] != null; i++)
                if (doc.Layers[i].ParentLayerId == parent.Id)
                    subs.Add(doc.Layers[i]);
            for (int i = 0; i < subs.Count; i++)
            {
                // Four sixths of the colour wheel, from blue (4) down to red (0).
                double h = 4 * (1 - (subs.Count == 1 ? from : from + (to - from) * i / (subs.Count - 1)));
                int x = (int)(255 * (1 - System.Math.Abs(h % 2 - 1)));
                subs[i].Color = h >= 3 ? Color.FromArgb(0, x, 255) : h >= 2 ? Color.FromArgb(0, 255, x) : h >= 1 ? Color.FromArgb(x, 255, 0) : Color.FromArgb(255, x, 0);
                doc.Layers.Modify(subs[i], subs[i].LayerIndex, quiet);
            }
        }

        /// <summary>
        /// Makes the object the block definition name, placed on the layer, and deletes the object.
        /// </summary>
        internal static bool createBlock(RhinoObject obj, string name, int layer)
        {
            ObjectAttributes atts = obj.Attributes;
            atts.LayerIndex = layer;
            int index = RhinoDoc.ActiveDoc.InstanceDefinitions.Add(name, "", Point3d.Origin, new[] { obj.Geometry }, new[] { atts });
            RhinoDoc.ActiveDoc.Objects.Delete(obj, true);
            return index >= 0;
        }

        /// <summary>
        /// Sweeps shape, drawn in the rail's start plane, along the rail: copies turned with the
        /// rail's tangent are lofted at sqrt(length / tol) stations (4 to 64). closed lofts back to
        /// the start; startTangent, when set, replaces the rail's tangent at the start.
        /// </summary>
        internal static Brep mySweep1(Curve rail, Curve shape, bool closed, Vector3d startTangent, double tol)
        {
            Vector3d t0 = startTangent.IsValid ? startTangent : rail.TangentAtStart;
            t0.Unitize();
            Point3d p0 = rail.PointAtStart;
            int n = (int)System.Math.Min(64, System.Math.Max(4, System.Math.Sqrt(rail.GetLength() / tol)));
            System.Collections.Generic.List<Curve> sections = new System.Collections.Generic.List<Curve>();
            for (int i = 0; i <= n; i++)
            {
                double s = (double)i / n, t;
                Point3d p = rail.PointAtNormalizedLength(s);
                rail.ClosestPoint(p, out t);
                Vector3d ti = rail.TangentAt(t), axis = Vector3d.CrossProduct(t0, ti);
                Curve c = shape.DuplicateCurve();
                if (axis.Unitize())
                    c.Transform(Transform.Rotation(System.Math.Acos(System.Math.Max(-1, System.Math.Min(1, t0 * ti))), axis, p0));
                c.Transform(Transform.Translation(p - p0));
                sections.Add(c);
            }
            Brep[] b = Brep.CreateFromLoft(sections, Point3d.Unset, Point3d.Unset, LoftType.Normal, closed);
            return b == null || b.Length == 0 ? null : b.Length == 1 ? b[0] : Brep.MergeBreps(b, tol);
        }

        /// <summary>
        /// The planar face extruded along dir, closed by the face at both ends when cap is set.
        /// </summary>
        internal static Brep extrudeFace(Brep face, Vector3d dir, bool cap, double tol)
        {
            System.Collections.Generic.List<Brep> parts = new System.Collections.Generic.List<Brep>();
            foreach (Curve loop in Curve.JoinCurves(Geometry.BasicOpenNurbs.GetNakedEdgeCurves(face), tol))
                parts.Add(Surface.CreateExtrusion(loop, dir).ToBrep());
            if (cap)
            {
                Brep end = face.DuplicateBrep();
                end.Transform(Transform.Translation(dir));
                parts.Add(face.DuplicateBrep());
                parts.Add(end);
            }
            Brep[] joined = Brep.JoinBreps(parts, tol);
            return joined != null && joined.Length == 1 ? joined[0] : Brep.MergeBreps(parts, tol);
        }
    }
}
