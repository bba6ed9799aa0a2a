using System.Collections.Generic;
using ETABSv1;

namespace ZenviNia.Structure.Results
{
    /// <summary>
    /// Area strains in the element's local axes, as the query component asks for them: E11, E22
    /// and G12 at the face the options choose (top unless Top is off), G13 and G23 averaged through
    /// the thickness; one ResultSet2dElements per strain asked for, in that order.
    /// </summary>
    public class Results2dProjectedStrain : ResultsExtract2d
    {
        internal bool[] mWanted;
        public Results2dProjectedStrain(List<int> areas, int resultcase, bool e11, bool e22, bool g12, bool g13, bool g23, Results2DOption opt, bool combo, StructureAnalysisModel mb)
            : base(areas, resultcase, opt, combo, mb) { mWanted = new[] { e11, e22, g12, g13, g23 }; }
        internal override object ExtractResults(cSapModel model, string forceUnit, string lengthUnit) => Extract2dResults(model, forceUnit, lengthUnit);
        internal override List<object> Extract2dResults(cSapModel model, string forceUnit, string lengthUnit)
        {
            int face = mOptions.Top ? 0 : 7;
            return ExtractStrains(model, new[] { "E11", "E22", "G12", "G13", "G23" }, new[] { face, face + 1, face + 2, 14, 15 }, mWanted);
        }
    }
}
