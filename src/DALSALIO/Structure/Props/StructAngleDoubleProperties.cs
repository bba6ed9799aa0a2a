/*
 * Models two angles set back to back across the Z axis; code and dims form the definition text
 * from which Parse, scaling and interpolation rebuild the section.
 */
using System;
using System.Collections.Generic;
using ETABSv1;
using Rhino.Geometry;
using ZenviNia.IFC;

namespace ZenviNia.Structure.Props
{
    /// <summary>
    /// Two angles back to back, vertical legs gap apart; b is the leg width of one angle.
    /// </summary>
    public class StructAngleDoubleProperties : StructAngleProperties
    {
        internal double mGap;

        /// <summary>
        /// No radii are passed, so r and er stay zero and outline gives sharp corners with or
        /// without fillets.
        /// </summary>
        public StructAngleDoubleProperties(string name, double h, double b, double tw, double tf, double gap) : base(name, h, b, tw, tf)
        {
            mGap = gap;
        }

        internal StructAngleDoubleProperties(StructAngleDoubleProperties p) : base(p) { mGap = p.mGap; }

        internal override string code { get { return "DL"; } }
        internal override double[] dims { get { return new[] { h, b, tw, tf, mGap }; } }

        internal override List<Curve> outline(bool fillets)
        {
            // The first loop is the +Y angle, with its vertical leg from gap/2 to gap/2 + tw; the
            // second mirrors it. With a positive gap the second loop starts outside the first, so
            // the base area sum counts it as solid, not as a void.
            double y = mGap / 2, z = h / 2, o = y + b, w = y + tw;
            return new List<Curve> { loop(fillets, y, -z, 0, o, -z, 0, o, tf - z, er, w, tf - z, r, w, z, er, y, z, 0),
                loop(fillets, -y, z, 0, -w, z, er, -w, tf - z, r, -o, tf - z, er, -o, -z, 0, -y, -z, 0) };
        }

        internal override void computeAttributes()
        {
            // Twice one angle's thin-wall sum (1.27e-7 for h = b = 0.1, tw = tf = 0.01). Setting
            // It first keeps it, since the single angle's formula fills It only when it is zero.
            if (It == 0)
                It = 2 * ((b - tw / 2) * Math.Pow(tf, 3) + (h - tf / 2) * Math.Pow(tw, 3)) / 3;
            base.computeAttributes();
        }

        internal override string getSAPString() { return "Double Angle " + dimsText(); }

        internal override bool updateCOM(cSapModel model, string name, string material, int c, double f, string notes, string guid)
        {
            // The program gets the overall width 2b + gap, e.g. 0.21 for b = 0.1 and gap = 0.01.
            return 0 == model.PropFrame.SetDblAngle(name, material, h * f, (2 * b + mGap) * f, tf * f, tw * f, mGap * f, c, notes, guid);
        }

        internal override IfcProfileDef getIFC(STPModelData md, string name, List<int> genData) { return getIFCOutline(md, name, genData); }
    }
}
