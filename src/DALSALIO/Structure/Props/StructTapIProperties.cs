using System;
using System.Collections.Generic;
using ETABSv1;
using Rhino.Geometry;

namespace ZenviNia.Structure.Props
{
    /// <summary>
    /// I section with unequal flanges and a tapering web: depth h, top flange b x tf, bottom
    /// flange b2 x tf2, web tw at the top and tw2 at the bottom.
    /// </summary>
    public class StructTapIProperties : StructBasePropertiesTypPerim
    {
        internal double mB2, mTw2, mTf2;

        public StructTapIProperties(string name, double h, double b, double b2, double tw, double tw2, double tf, double tf2) : base(name)
        {
            _depth = h; _width = b; mB2 = b2; _tw = tw; mTw2 = tw2; _tf = tf; mTf2 = tf2;
        }

        internal override string code { get { return "TI"; } }
        internal override double[] dims { get { return new[] { h, b, mB2, tw, mTw2, tf, mTf2 }; } }

        internal override List<Curve> outline(bool fillets)
        {
            double y = b / 2, y2 = mB2 / 2, z = h / 2, w = tw / 2, w2 = mTw2 / 2;
            return new List<Curve> { loop(fillets, -y2, -z, 0, y2, -z, 0, y2, mTf2 - z, 0, w2, mTf2 - z, 0, w, z - tf, 0, y, z - tf, 0, y, z, 0,
                -y, z, 0, -y, z - tf, 0, -w, z - tf, 0, -w2, mTf2 - z, 0, -y2, mTf2 - z, 0) };
        }

        internal override void computeAttributes()
        {
            // Uses the mean web thickness and a web height of h less half of each flange; for h =
            // 100 and tf = tf2 = 10 the web length is 90.
            if (It == 0)
                It = (b * Math.Pow(tf, 3) + mB2 * Math.Pow(mTf2, 3) + (h - (tf + mTf2) / 2) * Math.Pow((tw + mTw2) / 2, 3)) / 3;
            base.computeAttributes();
        }

        internal override string getSAPString() { return "I/Wide Flange " + dimsText(); }

        internal override bool updateCOM(cSapModel model, string name, string material, int c, double f, string notes, string guid)
        {
            return 0 == model.PropFrame.SetISection(name, material, h * f, b * f, tf * f, tw * f, mB2 * f, mTf2 * f, c, notes, guid);
        }
    }
}
