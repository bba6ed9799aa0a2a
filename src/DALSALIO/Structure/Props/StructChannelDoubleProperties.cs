/*
 * Models two channels back to back across the Z axis, with the webs facing the gap and the flanges
 * pointing out. Code and dims form the definition text from which Parse, scaling and interpolation
 * rebuild the section.
 */
using System;
using System.Collections.Generic;
using ETABSv1;
using Rhino.Geometry;
using ZenviNia.IFC;

namespace ZenviNia.Structure.Props
{
    /// <summary>
    /// Two channels back to back, webs gap apart; b is the width of one channel.
    /// </summary>
    public class StructChannelDoubleProperties : StructChannelProperties
    {
        internal double mGap;

        /// <summary>
        /// Parse reads DCH sizes in this order, which matches dims, so the definition text reads
        /// back to the same section.
        /// </summary>
        public StructChannelDoubleProperties(string name, double h, double b, double tw, double tf, double r, double er, double gap) : base(name, h, b, tw, tf, r, er)
        {
            mGap = gap;
        }

        internal StructChannelDoubleProperties(StructChannelDoubleProperties p) : base(p) { mGap = p.mGap; }

        internal override string code { get { return "DCH"; } }
        internal override double[] dims { get { return new[] { h, b, tw, tf, r, er, mGap }; } }

        internal override List<Curve> outline(bool fillets)
        {
            // f is the inner face of each flange measured from mid-depth. The +Y web spans gap/2
            // to gap/2 + tw, with radius r at the roots and er at the flange toes.
            double y = mGap / 2, z = h / 2, f = z - tf, o = y + b, w = y + tw;
            return new List<Curve> { loop(fillets, y, -z, 0, o, -z, 0, o, -f, er, w, -f, r, w, f, r, o, f, er, o, z, 0, y, z, 0),
                loop(fillets, -y, z, 0, -o, z, 0, -o, f, er, -w, f, r, -w, -f, r, -o, -f, er, -o, -z, 0, -y, -z, 0) };
        }

        /// <summary>
        /// Torsion of the two channels; area and second moments from the outline.
        /// </summary>
        internal override void computeAttributes()
        {
            // For each channel this sums two flanges of length b - tw/2 and a web of length h -
            // tf. For h = 0.2, b = 0.1 and tw = tf = 0.01 the total is 2 × 0.38e-6 / 3 ≈ 2.5e-7.
            if (It == 0)
                It = 2 * (2 * (b - tw / 2) * Math.Pow(tf, 3) + (h - tf) * Math.Pow(tw, 3)) / 3;
            base.computeAttributes();
        }

        internal override string getSAPString() { return "Double Channel " + dimsText(); }

        internal override bool updateCOM(cSapModel model, string name, string material, int c, double f, string notes, string guid)
        {
            // The overall width 2b + gap is sent; r and er are not.
            return 0 == model.PropFrame.SetDblChannel(name, material, h * f, (2 * b + mGap) * f, tf * f, tw * f, mGap * f, c, notes, guid);
        }

        internal override IfcProfileDef getIFC(STPModelData md, string name, List<int> genData) { return getIFCOutline(md, name, genData); }
    }
}
