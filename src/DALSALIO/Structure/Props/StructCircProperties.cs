/*
 * Models a solid circle whose width and depth both equal d. computeAttributes fills each constant
 * from its closed form only where it is still zero, so values set earlier are kept, and updateCOM
 * writes the scaled diameter.
 */
using System;
using System.Collections.Generic;
using ETABSv1;
using Rhino.Geometry;

namespace ZenviNia.Structure.Props
{
    /// <summary>
    /// Solid circle of diameter d.
    /// </summary>
    public class StructCircProperties : StructBasePropertiesTyp, IStructCircProfile
    {
        public double d { get { return _depth; } }

        public StructCircProperties(string name, double d) : base(name)
        {
            _depth = _width = d;
        }

        internal override string code { get { return "CIRC"; } }
        internal override double[] dims { get { return new[] { d }; } }
        internal override List<Curve> outline(bool fillets) { return new List<Curve> { circle(d) }; }

        internal override void computeAttributes()
        {
            if (A == 0) A = Math.PI * d * d / 4;
            if (Iyy == 0) Iyy = Math.PI * Math.Pow(d, 4) / 64;
            if (Izz == 0) Izz = Iyy;
            // Polar moment pi d^4 / 32; for d = 2, Iyy = pi/4 and It = pi/2.
            if (It == 0) It = 2 * Iyy;
        }

        internal override string getSAPString() { return "Circle " + dimsText(); }

        internal override bool updateCOM(cSapModel model, string name, string material, int c, double f, string notes, string guid)
        {
            // True only when SetCircle returns 0.
            return 0 == model.PropFrame.SetCircle(name, material, d * f, c, notes, guid);
        }
    }
}
