using System.Collections.Generic;
using Rhino.Geometry;

namespace ZenviNia.Structure.Props
{
    /// <summary>
    /// Solid trapezoid of depth h, width b at the top and mB2 at the bottom; written as a general section.
    /// </summary>
    public class StructTaperProperties : StructBasePropertiesTyp
    {
        internal double mB2;

        public StructTaperProperties(string name, double b, double b2, double h) : base(name)
        {
            _width = b; mB2 = b2; _depth = h;
        }

        internal override string code { get { return "TP"; } }
        internal override double[] dims { get { return new[] { b, mB2, h }; } }

        internal override List<Curve> outline(bool fillets)
        {
            double z = h / 2;
            return new List<Curve> { loop(false, -mB2 / 2, -z, 0, mB2 / 2, -z, 0, b / 2, z, 0, -b / 2, z, 0) };
        }
    }
}
