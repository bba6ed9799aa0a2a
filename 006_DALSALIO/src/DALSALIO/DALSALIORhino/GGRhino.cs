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
    }
}
