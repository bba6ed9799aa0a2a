/*
 * Describes a single angle whose bounding box, not its centroid, sits on the origin, with a
 * thin-wall torsion estimate and output to the analysis program as an angle section.
 */
using System;
using System.Collections.Generic;
using ETABSv1;
using Rhino.Geometry;

namespace ZenviNia.Structure.Props
{
    /// <summary>
    /// Angle with its vertical leg (depth h, thickness tw) on the -Y side and its horizontal leg
    /// (width b, thickness tf) at the bottom; root radius r, toe radius EdgeRadius, leg slope.
    /// </summary>
    public class StructAngleProperties : StructBasePropertiesTypPerim, IStructAngleProfile
    {
        internal double _r;
        public double EdgeRadius, LegSlope;
        public double r { get { return _r; } }
        public double er { get { return EdgeRadius; } }

        /// <summary>
        /// Both radii stay zero, so filleted and plain outlines match.
        /// </summary>
        public StructAngleProperties(string name, double h, double b, double tw, double tf) : this(name, h, b, tw, tf, 0, 0) { }

        public StructAngleProperties(string name, double h, double b, double tw, double tf, double r, double er) : base(name)
        {
            // h and b are stored as the base depth and width; LegSlope stays zero.
            _depth = h; _width = b; _tw = tw; _tf = tf; _r = r; EdgeRadius = er;
        }

        internal StructAngleProperties(StructAngleProperties p) : base(p) { _r = p._r; EdgeRadius = p.EdgeRadius; LegSlope = p.LegSlope; }

        internal override string code { get { return "L"; } }
        internal override double[] dims { get { return new[] { h, b, tw, tf, r, er }; } }

        internal override List<Curve> outline(bool fillets)
        {
            // The corners run from the heel (-b/2, -h/2) past the bottom toe, the root (tw - b/2,
            // tf - h/2) of radius r and the top toe. For h = b = 0.1 the box spans -0.05 to 0.05.
            double y = b / 2, z = h / 2;
            return new List<Curve> { loop(fillets, -y, -z, 0, y, -z, 0, y, tf - z, er, tw - y, tf - z, r, tw - y, z, er, -y, z, 0) };
        }

        internal override void computeAttributes()
        {
            // Each leg's length, less half the other leg's thickness, times its thickness cubed,
            // over 3. For h = b = 0.1 and tw = tf = 0.01 this gives 2 × 0.095e-6 / 3 ≈ 6.3e-8.
            if (It == 0)
                It = ((b - tw / 2) * Math.Pow(tf, 3) + (h - tf / 2) * Math.Pow(tw, 3)) / 3;
            base.computeAttributes();
        }

        internal override string getSAPString() { return "Angle " + dimsText(); }

        internal override bool updateCOM(cSapModel model, string name, string material, int c, double f, string notes, string guid)
        {
            // The program takes tf before tw; the radii are not sent.
            return 0 == model.PropFrame.SetAngle(name, material, h * f, b * f, tf * f, tw * f, c, notes, guid);
        }
    }
}
