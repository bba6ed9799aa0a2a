/*
 * Describes a circular tube whose constants come from closed forms rather than from the outline,
 * and which is written to the analysis program as a pipe.
 */
using System;
using System.Collections.Generic;
using ETABSv1;
using Rhino.Geometry;

namespace ZenviNia.Structure.Props
{
    /// <summary>
    /// Circular hollow section: outside diameter d, wall t.
    /// </summary>
    public class StructCHSProperties : StructBasePropertiesTyp, IStructCHSProfile
    {
        internal double mT;
        public double d { get { return _depth; } }
        public double t { get { return mT; } }

        public StructCHSProperties(string name, double d, double t) : base(name)
        {
            _depth = _width = d; mT = t;
        }

        internal override string code { get { return "CHS"; } }
        internal override double[] dims { get { return new[] { d, t }; } }
        /// <summary>
        /// The outer circle comes first and the bore second, the order the base outline code reads
        /// as solid then void. For d = 0.2 and t = 0.01 the bore is 0.18.
        /// </summary>
        internal override List<Curve> outline(bool fillets) { return new List<Curve> { circle(d), circle(d - 2 * t) }; }

        internal override void computeAttributes()
        {
            double di = d - 2 * t;
            // These are closed forms and the base is not called. For d = 0.2 and t = 0.01 they
            // give A ≈ 5.97e-3 and Iyy ≈ 2.70e-5.
            if (A == 0) A = Math.PI * (d * d - di * di) / 4;
            if (Iyy == 0) Iyy = Math.PI * (Math.Pow(d, 4) - Math.Pow(di, 4)) / 64;
            if (Izz == 0) Izz = Iyy;
            // This is the polar moment, the torsion constant of a round tube.
            if (It == 0) It = 2 * Iyy;
        }

        internal override string getSAPString() { return "Pipe " + dimsText(); }

        internal override bool updateCOM(cSapModel model, string name, string material, int c, double f, string notes, string guid)
        {
            return 0 == model.PropFrame.SetPipe(name, material, d * f, t * f, c, notes, guid);
        }
    }
}
