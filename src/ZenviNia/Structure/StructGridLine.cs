using Rhino;
using Rhino.DocObjects;
using Rhino.Geometry;

namespace ZenviNia.Structure
{
    /// <summary>
    /// A grid line: its label is the Name, its line is kept in model units.
    /// </summary>
    public class StructGridLine : StructObj
    {
        internal Curve mCurve;

        public StructGridLine() { }

        internal StructGridLine(int id, string label, Curve curve) : base(id, label)
        {
            mCurve = curve;
        }

        /// <summary>A copy of the line, in CAD units when cad; null when there is none.</summary>
        internal Curve getCurve(bool cad)
        {
            if (mCurve == null)
                return null;
            Curve c = mCurve.DuplicateCurve();
            if (cad)
                c.Transform(GGRhino.GGRhino.mXformToCAD);
            return c;
        }

        /// <summary>
        /// The grid axis of the line in db, tagged with the label: a polyline through its ends
        /// (through its control points when it is a polyline); null when there is no line.
        /// </summary>
        internal Ifc.IfcGridAxis getIfcGridAxis(Ifc.DatabaseIfc db)
        {
            if (mCurve == null)
                return null;
            Polyline pl;
            if (!mCurve.TryGetPolyline(out pl))
                pl = new Polyline(new[] { mCurve.PointAtStart, mCurve.PointAtEnd });
            return new Ifc.IfcGridAxis(db, Name, new Ifc.IfcPolyline(System.Linq.Enumerable.Select(pl, p => new Ifc.IfcCartesianPoint(db, p))));
        }

        /// <summary>Draws the line, named after the label, replacing its earlier drawing.</summary>
        internal bool draw(RhinoDoc doc)
        {
            Curve c = getCurve(true);
            if (doc == null || c == null)
                return false;
            deleteObj(doc);
            ObjectAttributes atts = new ObjectAttributes();
            setObjectAtts(atts);
            atts.Name = Name;
            Guid = doc.Objects.AddCurve(c, atts);
            return true;
        }
    }
}
