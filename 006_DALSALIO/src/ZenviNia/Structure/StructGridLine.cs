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
