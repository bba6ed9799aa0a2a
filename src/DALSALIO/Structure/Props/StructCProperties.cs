/*
 * Holds the dimensions of a cold-formed lipped channel and turns them into a closed section loop,
 * a torsion constant and the analysis-model section. The torsion constant is estimated only when
 * It is still zero; the base class then finishes the remaining constants. updateCOM writes every
 * dimension multiplied by f.
 */
using System;
using System.Collections.Generic;
using ETABSv1;
using Rhino.Geometry;

namespace ZenviNia.Structure.Props
{
    /// <summary>
    /// Cold-formed lipped channel, web on the -Y side: depth h, flange width b, lip depth, wall
    /// thickness t and inner bend radius r.
    /// </summary>
    public class StructCProperties : StructBasePropertiesTypPerim
    {
        internal double mLip, mR;

        public StructCProperties(string name, double h, double b, double lip, double t, double r) : base(name)
        {
            // One wall thickness serves as both web and flange thickness.
            _depth = h; _width = b; mLip = lip; _tw = _tf = t; mR = r;
        }

        internal override string code { get { return "CF"; } }
        internal override double[] dims { get { return new[] { h, b, mLip, tw, mR }; } }

        internal override List<Curve> outline(bool fillets)
        {
            // Outer bends use ro = r + t, inner bends r, and the lip ends get radius 0 so they
            // stay square.
            double y = b / 2, z = h / 2, t = tw, ro = mR + t;
            return new List<Curve> { loop(fillets, -y, -z, ro, y, -z, ro, y, mLip - z, 0, y - t, mLip - z, 0, y - t, t - z, mR, t - y, t - z, mR,
                t - y, z - t, mR, y - t, z - t, mR, y - t, z - mLip, 0, y, z - mLip, 0, y, z, ro, -y, z, ro) };
        }

        /// <summary>
        /// Torsion t^3 / 3 times the centre-line length.
        /// </summary>
        internal override void computeAttributes()
        {
            // Centre-line length: web h - t, two flanges b - t, two lips lip - t/2. For example,
            // h=100, b=50, lip=15 and t=2 give 98+96+26 = 220, so It = 220·8/3 ≈ 586.7.
            if (It == 0)
                It = (h - tw + 2 * (b - tw) + 2 * (mLip - tw / 2)) * Math.Pow(tw, 3) / 3;
            base.computeAttributes();
        }

        internal override string getSAPString() { return "Cold Formed C " + dimsText(); }

        internal override bool updateCOM(cSapModel model, string name, string material, int c, double f, string notes, string guid)
        {
            // Returns true only when SetColdC returns 0.
            return 0 == model.PropFrame.SetColdC(name, material, h * f, b * f, tw * f, mR * f, mLip * f, c, notes, guid);
        }
    }
}
