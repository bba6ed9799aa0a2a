using System;
using System.Collections.Generic;
using ETABSv1;
using Rhino.Geometry;

namespace ZenviNia.Structure.Props
{
    /// <summary>
    /// Rectangular hollow section: depth h, width b, side walls tw, top and bottom walls tf,
    /// outer corner radius r and inner radius ri.
    /// </summary>
    public class StructRHSProperties : StructBasePropertiesTypPerim, IStructRHSProfile, IStructRectProfile
    {
        internal double _r, mRi;
        public double r { get { return _r; } }

        public StructRHSProperties(string name, double h, double b, double tw, double tf) : this(name, h, b, tw, tf, 0, 0) { }

        public StructRHSProperties(string name, double h, double b, double tw, double tf, double r, double ri) : base(name)
        {
            _depth = h; _width = b; _tw = tw; _tf = tf; _r = r; mRi = ri;
        }

        internal override string code { get { return "RHS"; } }
        internal override double[] dims { get { return new[] { h, b, tw, tf, r, mRi }; } }

        internal override List<Curve> outline(bool fillets)
        {
            double y = b / 2, z = h / 2, yi = y - tw, zi = z - tf;
            return new List<Curve> { loop(fillets, -y, -z, r, y, -z, r, y, z, r, -y, z, r), loop(fillets, -yi, -zi, mRi, yi, -zi, mRi, yi, zi, mRi, -yi, zi, mRi) };
        }

        /// <summary>
        /// Torsion of the closed wall (Bredt): 4 Am^2 over the sum of wall length / thickness.
        /// </summary>
        internal override void computeAttributes()
        {
            if (It == 0)
                It = 4 * Math.Pow((b - tw) * (h - tf), 2) / (2 * (b - tw) / tf + 2 * (h - tf) / tw);
            base.computeAttributes();
        }

        internal override string getSAPString() { return "Box/Tube " + dimsText(); }

        internal override bool updateCOM(cSapModel model, string name, string material, int c, double f, string notes, string guid)
        {
            return 0 == model.PropFrame.SetTube(name, material, h * f, b * f, tf * f, tw * f, c, notes, guid);
        }
    }
}
