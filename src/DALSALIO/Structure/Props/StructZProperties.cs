using System;
using System.Collections.Generic;
using Rhino.Geometry;

namespace ZenviNia.Structure.Props
{
    /// <summary>
    /// Z section: depth h, web tw on the centre line, top flange (thickness tf) running to +b/2
    /// and bottom flange (thickness mTfb) to -b/2; torsion mIt when given. Written as a general
    /// section.
    /// </summary>
    public class StructZProperties : StructBasePropertiesTypPerim
    {
        internal double mIt, mTfb;

        public StructZProperties(string name, double h, double b, double tw, double it, double tft, double tfb) : base(name)
        {
            _depth = h; _width = b; _tw = tw; mIt = it; _tf = tft; mTfb = tfb;
        }

        internal override string code { get { return "Z"; } }
        internal override double[] dims { get { return new[] { h, b, tw, mIt, tf, mTfb }; } }

        internal override List<Curve> outline(bool fillets)
        {
            double y = b / 2, z = h / 2, w = tw / 2;
            return new List<Curve> { loop(false, -y, -z, 0, w, -z, 0, w, z - tf, 0, y, z - tf, 0, y, z, 0, -w, z, 0, -w, mTfb - z, 0, -y, mTfb - z, 0) };
        }

        internal override void computeAttributes()
        {
            if (It == 0)
                It = mIt > 0 ? mIt : ((b - tw) / 2 * (Math.Pow(tf, 3) + Math.Pow(mTfb, 3)) + (h - (tf + mTfb) / 2) * Math.Pow(tw, 3)) / 3;
            base.computeAttributes();
        }
    }
}
