using System;
using Rhino;
using Rhino.DocObjects;
using Rhino.Geometry;

namespace ZenviNia.Structure
{
    /// <summary>
    /// A polyline the model draws (in model units).
    /// </summary>
    internal class StructPolyLine : StructObj
    {
        internal Polyline mPolyline = new Polyline();

        /// <summary>
        /// Draws the polyline in document units on the layer, in place of its earlier drawing.
        /// </summary>
        internal bool draw(RhinoDoc doc, int layerIndex)
        {
            doc.Objects.Delete(Guid, true);
            Curve c = new PolylineCurve(mPolyline);
            c.Transform(GGRhino.GGRhino.mXformToCAD);
            Guid = doc.Objects.AddCurve(c, new ObjectAttributes { LayerIndex = layerIndex, Name = Name });
            return Guid != Guid.Empty;
        }
    }
}
