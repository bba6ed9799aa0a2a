using System;
using System.Collections.Generic;
using ETABSv1;
using Rhino.Geometry;

namespace ZenviNia.Structure.Props
{
    /// <summary>
    /// Tee with its flange (width b, thickness tf) at the top and a web tapering from tw under the
    /// flange to mTw2 at the toe; overall depth h.
    /// </summary>
    public class StructTapTeeProperties : StructBasePropertiesTypPerim
    {
        internal double mTw2;

        public StructTapTeeProperties(string name, double h, double b, double tw, double tw2, double tf) : base(name)
        {
            _depth = h; _width = b; _tw = tw; mTw2 = tw2; _tf = tf;
        }

        internal override string code { get { return "TT"; } }
        internal override double[] dims { get { return new[] { h, b, tw, mTw2, tf }; } }

        internal override List<Curve> outline(bool fillets)
        {
            double y = b / 2, z = h / 2, w = tw / 2, w2 = mTw2 / 2;
            return new List<Curve> { loop(fillets, -y, z, 0, -y, z - tf, 0, -w, z - tf, 0, -w2, -z, 0, w2, -z, 0, w, z - tf, 0, y, z - tf, 0, y, z, 0) };
        }

        internal override void computeAttributes()
        {
            if (It == 0)
                It = (b * Math.Pow(tf, 3) + (h - tf / 2) * Math.Pow((tw + mTw2) / 2, 3)) / 3;
            base.computeAttributes();
        }

        internal override string getSAPString() { return "Tee " + dimsText(); }

        internal override bool updateCOM(cSapModel model, string name, string material, int c, double f, string notes, string guid)
        {
            return 0 == model.PropFrame.SetTee(name, material, h * f, b * f, tf * f, tw * f, c, notes, guid);
        }
    }
}
