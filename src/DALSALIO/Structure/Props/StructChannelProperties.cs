/*
 * Describes a channel whose web lies on the -Y edge, from -b/2 to tw - b/2, with flanges at plus
 * and minus h/2. The constructor stores the dimensions in the base fields and outline builds one
 * closed loop through loop. computeAttributes sets the torsion constant only while it is still
 * zero, then lets the base class finish. updateCOM sends the section to the analysis model scaled
 * by f.
 */
using System;
using System.Collections.Generic;
using ETABSv1;
using Rhino.Geometry;

namespace ZenviNia.Structure.Props
{
    /// <summary>
    /// Channel with its web on the -Y side: depth h, flange width b, web tw, flanges tf, root
    /// radius r, flange edge radius er.
    /// </summary>
    public class StructChannelProperties : StructBasePropertiesTypPerim, IStructChannelProfile
    {
        internal double _r, _er;
        public double r { get { return _r; } }
        public double er { get { return _er; } }

        public StructChannelProperties(string name, double h, double b, double tw, double tf) : this(name, h, b, tw, tf, 0, 0) { }

        public StructChannelProperties(string name, double h, double b, double tw, double tf, double r, double er) : base(name)
        {
            _depth = h; _width = b; _tw = tw; _tf = tf; _r = r; _er = er;
        }

        internal StructChannelProperties(StructChannelProperties p) : base(p) { _r = p._r; _er = p._er; }

        internal override string code { get { return "CH"; } }
        internal override double[] dims { get { return new[] { h, b, tw, tf, r, er }; } }

        internal override List<Curve> outline(bool fillets)
        {
            double y = b / 2, z = h / 2, f = z - tf;
            // Each triple is y, z and the corner radius: er rounds the inner flange tips and r the
            // web roots. With b = 100 and tw = 10 the web's inner face sits at y = -40.
            return new List<Curve> { loop(fillets, -y, -z, 0, y, -z, 0, y, -f, er, tw - y, -f, r, tw - y, f, r, y, f, er, y, z, 0, -y, z, 0) };
        }

        /// <summary>
        /// Torsion of the thin walls along their centre lines.
        /// </summary>
        internal override void computeAttributes()
        {
            if (It == 0)
                It = (2 * (b - tw / 2) * Math.Pow(tf, 3) + (h - tf) * Math.Pow(tw, 3)) / 3;
            base.computeAttributes();
        }

        internal override string getSAPString() { return "Channel " + dimsText(); }

        internal override bool updateCOM(cSapModel model, string name, string material, int c, double f, string notes, string guid)
        {
            // True only when the API call returns 0; tf comes before tw in its arguments.
            return 0 == model.PropFrame.SetChannel(name, material, h * f, b * f, tf * f, tw * f, c, notes, guid);
        }
    }
}
