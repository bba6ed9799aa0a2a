using System;
using System.Collections.Generic;
using ETABSv1;
using Rhino.Geometry;

namespace ZenviNia.Structure.Props
{
    /// <summary>
    /// Doubly symmetric I section: depth h, flange width b, web tw, flanges tf, root radius r.
    /// </summary>
    public class StructIProperties : StructBasePropertiesTypPerim, IStructIProfile
    {
        internal double _r;
        public double r { get { return _r; } }
        /// <summary>
        /// The flange edges are square.
        /// </summary>
        public double er { get { return 0; } }

        public StructIProperties(string name, double h, double b, double tw, double tf, double r) : base(name)
        {
            _depth = h; _width = b; _tw = tw; _tf = tf; _r = r;
        }

        internal override string code { get { return "I"; } }
        internal override double[] dims { get { return new[] { h, b, tw, tf, r }; } }

        internal override List<Curve> outline(bool fillets)
        {
            double y = b / 2, z = h / 2, w = tw / 2, f = z - tf;
            return new List<Curve> { loop(fillets, -y, -z, 0, y, -z, 0, y, -f, 0, w, -f, r, w, f, r, y, f, 0, y, z, 0, -y, z, 0, -y, f, 0, -w, f, r, -w, -f, r, -y, -f, 0) };
        }

        /// <summary>
        /// Torsion of the thin walls: (2 b tf^3 + (h - tf) tw^3) / 3; the rest from the outline.
        /// </summary>
        internal override void computeAttributes()
        {
            if (It == 0)
                It = (2 * b * Math.Pow(tf, 3) + (h - tf) * Math.Pow(tw, 3)) / 3;
            base.computeAttributes();
        }

        internal override string getSAPString()
        {
            return "I/Wide Flange " + dimsText();
        }

        internal override bool updateCOM(cSapModel model, string name, string material, int c, double f, string notes, string guid)
        {
            return 0 == model.PropFrame.SetISection(name, material, h * f, b * f, tf * f, tw * f, b * f, tf * f, c, notes, guid);
        }
    }
}
