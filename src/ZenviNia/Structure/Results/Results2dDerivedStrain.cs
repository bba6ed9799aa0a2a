using System.Collections.Generic;
using ETABSv1;

namespace ZenviNia.Structure.Results
{
    /// <summary>
    /// Area strains derived from the local ones, as the query component asks for them: the maximum
    /// and minimum principal strains and the von Mises strain at the face the options choose (top
    /// unless Top is off), and the maximum transverse shear strain averaged through the thickness
    /// (GMaxV); one ResultSet2dElements per strain asked for, in that order.
    /// </summary>
    public class Results2dDerivedStrain : ResultsExtract2d
    {
        internal bool[] mWanted;
        public Results2dDerivedStrain(List<int> areas, int resultcase, bool eMax, bool eMin, bool eVM, bool gMaxV, Results2DOption opt, bool combo, StructureAnalysisModel mb)
            : base(areas, resultcase, opt, combo, mb) { mWanted = new[] { eMax, eMin, eVM, gMaxV }; }
        internal override object ExtractResults(cSapModel model, string forceUnit, string lengthUnit) => Extract2dResults(model, forceUnit, lengthUnit);
        internal override List<object> Extract2dResults(cSapModel model, string forceUnit, string lengthUnit)
        {
            int face = mOptions.Top ? 0 : 7;
            return ExtractStrains(model, new[] { "EMax", "EMin", "EVM", "GMaxV" }, new[] { face + 3, face + 4, face + 6, 16 }, mWanted);
        }
    }
}
