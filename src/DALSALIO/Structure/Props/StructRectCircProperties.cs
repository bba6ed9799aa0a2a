using System.Collections.Generic;
using Rhino.Geometry;

namespace ZenviNia.Structure.Props
{
    /// <summary>
    /// Solid rectangle h x b with corners rounded to radius r; written as a general section.
    /// </summary>
    public class StructRectCircProperties : StructBasePropertiesTyp
    {
        internal double mR;

        public StructRectCircProperties(string name, double h, double b, double r) : base(name)
        {
            _depth = h; _width = b; mR = r;
        }

        internal override string code { get { return "RR"; } }
        internal override double[] dims { get { return new[] { h, b, mR }; } }

        internal override List<Curve> outline(bool fillets)
        {
            double y = b / 2, z = h / 2;
            return new List<Curve> { loop(fillets, -y, -z, mR, y, -z, mR, y, z, mR, -y, z, mR) };
        }
    }
}
