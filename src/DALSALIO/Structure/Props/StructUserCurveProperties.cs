using System.Collections.Generic;
using System.Linq;
using Rhino.Geometry;
using ZenviNia.IFC;

namespace ZenviNia.Structure.Props
{
    /// <summary>
    /// Section of given closed curves in the YZ plane, outer curve first; its constants come
    /// from the outline and it is written to IFC by its outline.
    /// </summary>
    public class StructUserCurveProperties : StructBasePropertiesTyp
    {
        internal List<Curve> mCurves;

        public StructUserCurveProperties(string name, List<Curve> curves) : base(name)
        {
            mCurves = curves;
            Title = mName;
            BoundingBox bb = curves[0].GetBoundingBox(true);
            _width = bb.Max.Y - bb.Min.Y;
            _depth = bb.Max.Z - bb.Min.Z;
        }

        internal StructUserCurveProperties(StructUserCurveProperties p) : base(p)
        {
            mCurves = p.mCurves.Select(c => c.DuplicateCurve()).ToList();
        }

        internal override List<Curve> outline(bool fillets) { return mCurves.Select(c => c.DuplicateCurve()).ToList(); }

        internal override IfcProfileDef getIFC(STPModelData md, string name, List<int> genData) { return getIFCOutline(md, name, genData); }
    }
}
