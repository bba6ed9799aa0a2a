/*
 * Models a solid ellipse from its semi-axes, stored as full width 2a and depth 2c. The outline is
 * a 64-segment polygon, and the section constants come from the ellipse formulas where they are
 * still zero.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Rhino.Geometry;

namespace ZenviNia.Structure.Props
{
    /// <summary>
    /// Solid ellipse of semi-axes a (along Y) and c (along Z); written as a general section.
    /// </summary>
    public class StructEllipseProperties : StructBasePropertiesTyp
    {
        public StructEllipseProperties(string name, double a, double c) : base(name)
        {
            _width = 2 * a; _depth = 2 * c;
        }

        internal override string code { get { return "E"; } }
        internal override double[] dims { get { return new[] { b / 2, h / 2 }; } }

        internal override List<Curve> outline(bool fillets)
        {
            // Angles i pi/32 for i = 0..64 run a full turn, so the last point repeats the first
            // and closes the curve; fillets is ignored.
            return new List<Curve> { new PolylineCurve(Enumerable.Range(0, 65).Select(i => new Point3d(0, b / 2 * Math.Cos(i * Math.PI / 32), h / 2 * Math.Sin(i * Math.PI / 32)))) };
        }

        internal override void computeAttributes()
        {
            double a = b / 2, c = h / 2;
            if (A == 0) A = Math.PI * a * c;
            if (Iyy == 0) Iyy = Math.PI * a * c * c * c / 4;
            if (Izz == 0) Izz = Math.PI * a * a * a * c / 4;
            if (It == 0) It = Math.PI * Math.Pow(a * c, 3) / (a * a + c * c);
        }
    }
}
