// Stands in for the ETABS API's design objects (cDesignSteel with its code objects,
// cDesignConcrete, cDesignCompositeBeam). Settings are kept as given. No design code is checked:
// StartDesign needs run results, then steel frames get a plain stress ratio (see cDesignSteel);
// concrete and composite design results are not available, and a frame's design section is the
// section it holds.
using System;
using System.Collections.Generic;
using System.Linq;

namespace ETABSv1
{
    /// <summary>Settings of one design code, kept in the model under the code's name.</summary>
    public class cDStCode
    {
        readonly cSapModel s; readonly string code;
        internal cDStCode(cSapModel s, string code) { this.s = s; this.code = code; }
        public int SetPreference(int Item, double Value) => U.Put(s.D.Set, code + "Preference" + Item, Value);
        public int SetOverwrite(string Name, int Item, double Value, eItemType ItemType = eItemType.Objects) => U.Each(s.D.F, Name, ItemType, f => U.Put(f, code + "Overwrite" + Item, Value));
    }
    public class cDStAISC360_10 : cDStCode { internal cDStAISC360_10(cSapModel s) : base(s, "AISC360-10") { } }
    public class cDStAISC360_05_IBC2006 : cDStCode { internal cDStAISC360_05_IBC2006(cSapModel s) : base(s, "AISC360-05/IBC2006") { } }
    public class cDStCanadian_S16_09 : cDStCode { internal cDStCanadian_S16_09(cSapModel s) : base(s, "CSA S16-09") { } }

    /// <summary>What the design objects share: groups and combinations for design, and starting it.</summary>
    public abstract class cDesignBase
    {
        internal readonly cSapModel s; readonly string kind;
        internal cDesignBase(cSapModel s, string kind) { this.s = s; this.kind = kind; }
        int Sel(string key, string name, bool on)
        {
            var l = s.D.Set.V(kind + key, 0, new string[0]).Where(n => !string.Equals(n, name, StringComparison.OrdinalIgnoreCase));
            return U.Put(s.D.Set, kind + key, (on ? l.Concat(new[] { name }) : l).ToArray());
        }
        internal string[] List(string key) => s.D.Set.V(kind + key, 0, new string[0]);
        public int SetComboStrength(string Name, bool Selected) => s.D.RC.Get(Name) == null ? 1 : Sel("Strength", s.D.RC.Get(Name).Name, Selected);
        /// <summary>Needs results: 1 until an analysis has run a case.</summary>
        public int StartDesign() { if (s.D.Ran.Count == 0) return 1; s.D.Designed = true; return 0; }
        public int GetDesignSection(string Name, ref string PropName) { var f = s.D.F.Get(Name); if (f == null) return 1; PropName = f.Sec; return 0; }
        internal int Group(string Name, bool Selected) => s.D.Grp.Get(Name) == null ? 1 : Sel("Group", s.D.Grp.Get(Name).Name, Selected);
        internal int Deflection(string Name, bool Selected) => s.D.RC.Get(Name) == null ? 1 : Sel("Deflection", s.D.RC.Get(Name).Name, Selected);
    }

    /// <summary>
    /// The ratio of a steel frame (steel material with Fy, and a section GetSectProps computes) is
    /// the largest over its stations and the strength combinations (all run cases and combinations
    /// when none is set) of |P|/(A Fy) + |M3|/(S33 Fy) + |M2|/(S22 Fy), with the frame forces of
    /// cAnalysisResults. A frame passes when its ratio is at most 1.
    /// </summary>
    public class cDesignSteel : cDesignBase
    {
        internal cDesignSteel(cSapModel s) : base(s, "Steel")
        {
            AISC360_10 = new cDStAISC360_10(s); AISC360_05_IBC2006 = new cDStAISC360_05_IBC2006(s); Canadian_S16_09 = new cDStCanadian_S16_09(s);
        }
        public cDStAISC360_10 AISC360_10 { get; }
        public cDStAISC360_05_IBC2006 AISC360_05_IBC2006 { get; }
        public cDStCanadian_S16_09 Canadian_S16_09 { get; }
        public int SetCode(string CodeName) => U.Put(s.D.Set, "SteelCode", CodeName);
        public int SetGroup(string Name, bool Selected) => Group(Name, Selected);
        public int SetComboDeflection(string Name, bool Selected) => Deflection(Name, Selected);
        public int SetTargetDispl(int NumberItems, ref string[] LoadCase, ref string[] Point, ref double[] Displ, bool All = false) =>
            U.Put(s.D.Set, "SteelTargetDispl", LoadCase.Take(NumberItems).ToArray(), Point.Take(NumberItems).ToArray(), Displ.Take(NumberItems).ToArray(), All);
        public int SetTargetPeriod(int NumberItems, string ModalCase, ref int[] Mode, ref double[] Period, bool All = false) =>
            U.Put(s.D.Set, "SteelTargetPeriod", ModalCase, Mode.Take(NumberItems).ToArray(), Period.Take(NumberItems).ToArray(), All);

        /// <summary>(ratio, station, case or combination) of a steel frame, or null when it cannot be rated.</summary>
        internal Tuple<double, double, string> Rate(Fr f)
        {
            var sec = s.D.S.Get(f.Sec); var p = cPropFrame.Props(sec); var m = sec == null ? null : s.D.M.Get(sec.Mat);
            double fy = m == null || m.T != eMatType.Steel ? 0 : m.V("Steel", 0, 0.0);
            if (!s.D.Designed || p == null || fy <= 0) return null;
            var items = List("Strength").Select(n => Tuple.Create(n, true)).ToList();
            if (items.Count == 0) items = s.D.LC.Select(c => Tuple.Create(c.Name, false)).Concat(s.D.RC.Select(c => Tuple.Create(c.Name, true))).ToList();
            Tuple<double, double, string> best = null;
            foreach (var c in items.Where(c => Calc.Forces(s.D, c.Item1, c.Item2) != null))
                foreach (var x in s.Results.Stations(f))
                {
                    var r = s.Results.Span(f, Calc.Factors(s.D, c.Item1, c.Item2), x);
                    double ratio = Math.Abs(r[0]) / (p[0] * fy) + Math.Abs(r[4]) / (p[7] * fy) + Math.Abs(r[3]) / (p[6] * fy);
                    if (best == null || ratio > best.Item1) best = Tuple.Create(ratio, x, c.Item1);
                }
            return best;
        }
        /// <summary>One row per rated frame; RatioType 1 (PMM).</summary>
        public int GetSummaryResults(string Name, ref int NumberItems, ref string[] FrameName, ref double[] Ratio, ref int[] RatioType, ref double[] Location, ref string[] ComboName,
            ref string[] ErrorSummary, ref string[] WarningSummary, eItemType ItemType = eItemType.Objects)
        {
            var rows = U.Items(s.D.F, Name, ItemType).Select(f => Tuple.Create(f.Name, Rate(f))).Where(t => t.Item2 != null).ToList();
            if (rows.Count == 0) return 1;
            NumberItems = rows.Count; FrameName = rows.Select(t => t.Item1).ToArray(); Ratio = rows.Select(t => t.Item2.Item1).ToArray(); RatioType = rows.Select(t => 1).ToArray();
            Location = rows.Select(t => t.Item2.Item2).ToArray(); ComboName = rows.Select(t => t.Item2.Item3).ToArray();
            ErrorSummary = rows.Select(t => "").ToArray(); WarningSummary = rows.Select(t => "").ToArray();
            return 0;
        }
        /// <summary>The rated frames: NumberItems of them, the n passing ones listed before the m failing ones.</summary>
        public int VerifyPassed(ref int NumberItems, ref int n, ref int m, ref string[] MyName)
        {
            var r = s.D.F.Select(f => Tuple.Create(f.Name, Rate(f))).Where(t => t.Item2 != null).ToList();
            var ok = r.Where(t => t.Item2.Item1 <= 1).Select(t => t.Item1).ToList(); var no = r.Where(t => t.Item2.Item1 > 1).Select(t => t.Item1).ToList();
            n = ok.Count; m = no.Count; MyName = ok.Concat(no).ToArray(); NumberItems = MyName.Length;
            return 0;
        }
        /// <summary>Frames whose design section differs from the analysis section: none, as they are the same.</summary>
        public int VerifySections(ref int NumberItems, ref string[] MyName) { NumberItems = 0; MyName = new string[0]; return 0; }
    }

    public class cDesignConcrete : cDesignBase
    {
        internal cDesignConcrete(cSapModel s) : base(s, "Concrete") { }
        /// <summary>False: no concrete design is done.</summary>
        public bool GetResultsAvailable() => false;
        /// <summary>1: no concrete design is done.</summary>
        public int GetSummaryResultsBeam_2(string Name, ref int NumberItems, ref string[] FrameName, ref double[] Location, ref string[] TopCombo, ref double[] TopArea, ref double[] TopAreaReq,
            ref double[] TopAreaMin, ref double[] TopAreaProvided, ref string[] BotCombo, ref double[] BotArea, ref double[] BotAreaReq, ref double[] BotAreaMin, ref double[] BotAreaProvided,
            ref string[] VMajorCombo, ref double[] VMajorArea, ref double[] VMajorAreaReq, ref double[] VMajorAreaMin, ref double[] VMajorAreaProvided, ref string[] TLCombo, ref double[] TLArea,
            ref string[] TTCombo, ref double[] TTArea, ref string[] ErrorSummary, ref string[] WarningSummary, eItemType ItemType = eItemType.Objects) => 1;
        /// <summary>1: no concrete design is done.</summary>
        public int GetSummaryResultsColumn(string Name, ref int NumberItems, ref string[] FrameName, ref int[] MyOption, ref double[] Location, ref string[] PMMCombo, ref double[] PMMArea,
            ref double[] PMMRatio, ref string[] VmajorCombo, ref double[] AVmajor, ref string[] VminorCombo, ref double[] AVminor, ref string[] ErrorSummary, ref string[] WarningSummary,
            eItemType ItemType = eItemType.Objects) => 1;
    }

    public class cDesignShearWall
    {
        /// <summary>1: no shear wall design is done.</summary>
        public int GetPierSummaryResults(string Name, ref int NumberItems,
            ref string[] Story, ref string[] PierLabel, ref string[] Station, ref string[] DesignType, ref string[] PierSecType, ref string[] EdgeBar,
            ref string[] EndBar, ref double[] BarSpacing, ref double[] ReinfPercent, ref double[] CurrPercent, ref double[] DCRatio,
            ref string[] PierLeg, ref double[] LegX1, ref double[] LegY1, ref double[] LegX2, ref double[] LegY2, ref double[] EdgeLeft,
            ref double[] EdgeRight, ref double[] AsLeft, ref double[] AsRight, ref double[] ShearAv, ref double[] StressCompLeft,
            ref double[] StressCompRight, ref double[] StressLimitLeft, ref double[] StressLimitRight, ref double[] CDepthLeft,
            ref double[] CLimitLeft, ref double[] CDepthRight, ref double[] CLimitRight, ref double[] InelasticRotDemand,
            ref double[] InelasticRotCapacity, ref double[] NormCompStress, ref double[] NormCompStressLimit, ref double[] CDepth, ref double[] BZoneL,
            ref double[] BZoneR, ref double[] BZoneLength, ref string[] WarnMsg, ref string[] ErrMsg) => 1;
    }

    public class cDesignCompositeBeam : cDesignBase
    {
        internal cDesignCompositeBeam(cSapModel s) : base(s, "Composite") { }
        public int SetGroup(string Name, bool Selected) => Group(Name, Selected);
        public int SetComboDeflection(string Name, bool Selected) => Deflection(Name, Selected);
        /// <summary>1: no composite beam design is done.</summary>
        public int GetSummaryResults(string Name, ref int NumberItems, ref string[] FrameName, ref double[] BeamFy, ref double[] StudDiam, ref string[] StudLayout, ref bool[] Shored,
            ref double[] Camber, ref string[] PassFail, ref double[] ReactionLeft, ref double[] ReactionRight, ref double[] MMaxNegative, ref double[] MMaxPositive, ref double[] PCC,
            ref double[] OverallRatio, ref double[] StudRatio, ref double[] StrPMRatio, ref double[] ConstPMRatio, ref double[] StrShearRatio, ref double[] ConstShearRatio,
            ref double[] PostConcDLDefRatio, ref double[] SDLDefRatio, ref double[] LLDefRatio, ref double[] TotalCamberRatio, ref double[] FrequencyRatio, ref double[] MaxDampingRatio,
            eItemType ItemType = eItemType.Objects) => 1;
    }
}
