// Stands in for the ETABS API's analysis and results (cAnalyze, cAnalysisResults,
// cAnalysisResultsSetup). RunAnalysis runs no solver: it marks the cases to run as run, and every
// result is then worked out plainly from the loads held in the model (see Calc). Results that need
// a stiffness solution (displacements, drifts, modes, shell stresses) are not available: those
// calls return success with no rows.
using System;
using System.Collections.Generic;
using System.Linq;

namespace ETABSv1
{
    /// <summary>A force F and moment M applied at point At, on object On ("P:", "F:" or "A:" and its name).</summary>
    internal class Force { public double[] At, F, M = new double[3]; public string On; }

    /// <summary>
    /// The plain computations behind the results. The loads of a case are the loads of its patterns
    /// times their factors (a nonlinear case adds its initial case; a combination adds its items
    /// linearly): joint forces; frame point and distributed forces (moments are not applied);
    /// uniform area loads on the area's polygon; self weight of frames (section area) and areas
    /// (thickness) times the pattern's self-weight multiplier, downwards.
    /// </summary>
    internal static class Calc
    {
        internal static double[] Add(double[] a, double[] b, double k = 1) => new[] { a[0] + k * b[0], a[1] + k * b[1], a[2] + k * b[2] };
        internal static double Dot(double[] a, double[] b) => a[0] * b[0] + a[1] * b[1] + a[2] * b[2];
        internal static double[] Cross(double[] a, double[] b) => new[] { a[1] * b[2] - a[2] * b[1], a[2] * b[0] - a[0] * b[2], a[0] * b[1] - a[1] * b[0] };
        internal static double[] Unit(double[] a) { double l = Math.Sqrt(Dot(a, a)); return l == 0 ? a : new[] { a[0] / l, a[1] / l, a[2] / l }; }
        static readonly double[] Z = { 0, 0, 1 };

        /// <summary>Frame local axes: 1 from I to J; 2 upward in the vertical plane (global X for vertical frames); 3 = 1 x 2; rotated by the angle.</summary>
        internal static double[][] Axes(Db d, Fr f)
        {
            double[] a = d.P.Get(f.I).C, b = d.P.Get(f.J).C, e1 = Unit(Add(b, a, -1));
            double[] e2 = Math.Abs(e1[2]) > 0.999 ? new double[] { 1, 0, 0 } : Unit(Add(Z, e1, -e1[2]));
            double[] e3 = Cross(e1, e2), r = Add(new double[3], e2, Math.Cos(f.Ang * Math.PI / 180));
            e2 = Add(r, e3, Math.Sin(f.Ang * Math.PI / 180));
            return new[] { e1, e2, Cross(e1, e2) };
        }
        internal static double Length(Db d, Fr f) { var v = Add(d.P.Get(f.J).C, d.P.Get(f.I).C, -1); return Math.Sqrt(Dot(v, v)); }
        /// <summary>Area local axes: 3 normal to the polygon, 1 horizontal (global X for horizontal areas), 2 = 3 x 1.</summary>
        static double[][] Axes(double[] n) { var e1 = Math.Abs(n[2]) > 0.999 ? new double[] { 1, 0, 0 } : Unit(Cross(Z, n)); return new[] { e1, Cross(n, e1), n }; }
        /// <summary>Area vector (normal times area) and centroid of a polygon, by a fan of triangles.</summary>
        internal static double[][] Polygon(Db d, Ar a)
        {
            var p = a.P.Select(n => d.P.Get(n).C).ToList();
            double[] s = new double[3], c = new double[3]; double w = 0;
            for (int i = 1; i + 1 < p.Count; i++)
            {
                var t = Cross(Add(p[i], p[0], -1), Add(p[i + 1], p[0], -1));
                double ar = Math.Sqrt(Dot(t, t)) / 2;
                s = Add(s, t, 0.5); w += ar;
                for (int k = 0; k < 3; k++) c[k] += ar * (p[0][k] + p[i][k] + p[i + 1][k]) / 3;
            }
            return new[] { s, w == 0 ? p[0] : c.Select(x => x / w).ToArray() };
        }
        /// <summary>The unit direction of a load: 1-3 local, 4-6 global X, Y, Z, 7-9 projected X, Y, Z, 10 and 11 gravity (-Z).</summary>
        static double[] Dir(int dir, double[][] local) =>
            dir <= 3 ? local[Math.Max(dir, 1) - 1] : dir >= 10 ? new double[] { 0, 0, -1 } : new[] { (dir - 1) % 3 == 0 ? 1.0 : 0, (dir - 1) % 3 == 1 ? 1.0 : 0, (dir - 1) % 3 == 2 ? 1.0 : 0 };
        static bool Projected(int dir) => dir >= 7 && dir <= 9 || dir == 11;

        /// <summary>Weight per length of a frame and per area of an area object (0 when not known).</summary>
        internal static double FrameWeight(Db d, Fr f) { var x = d.S.Get(f.Sec); var p = cPropFrame.Props(x); return p == null ? 0 : p[0] * (d.M.Get(x.Mat)?.W ?? 0) * f.Mod[7]; }
        internal static double AreaWeight(Db d, Ar a) { var x = d.Sh.Get(a.Prop); return x == null || a.Opening ? 0 : x.Th * (d.M.Get(x.Mat)?.W ?? 0) * a.Mod[9]; }

        /// <summary>The frame distributed loads of a pattern on frame f as (rel. start, rel. end, value at start, value at end, global direction) per unit length.</summary>
        internal static List<Tuple<double, double, double, double, double[]>> Lines(Db d, Fr f, string pat)
        {
            double L = Length(d, f); var ax = Axes(d, f);
            var r = new List<Tuple<double, double, double, double, double[]>>();
            foreach (var l in d.Loads.Where(l => l.K == "FD" && l.O == f.Name && l.Pat == pat && l.Type == 1))
            {
                var e = Dir(l.Dir, ax);
                double k = Projected(l.Dir) ? Math.Sqrt(Math.Max(0, 1 - Dot(ax[0], e) * Dot(ax[0], e))) : 1;
                r.Add(Tuple.Create(l.V[0], l.V[1], l.V[4] * k, l.V[5] * k, e));
            }
            double sw = d.LP.Get(pat)?.SW ?? 0, w = FrameWeight(d, f);
            if (sw * w != 0) r.Add(Tuple.Create(0.0, 1.0, sw * w, sw * w, new double[] { 0, 0, -1 }));
            return r;
        }
        /// <summary>The frame point loads of a pattern on frame f as (relative distance, force vector).</summary>
        internal static List<Tuple<double, double[]>> Points(Db d, Fr f, string pat)
        {
            var ax = Axes(d, f);
            return d.Loads.Where(l => l.K == "FP" && l.O == f.Name && l.Pat == pat && l.Type == 1).Select(l => Tuple.Create(l.V[0], Add(new double[3], Dir(l.Dir, ax), l.V[2]))).ToList();
        }

        /// <summary>The forces of one load pattern, factor 1.</summary>
        internal static List<Force> Pattern(Db d, string pat)
        {
            var r = new List<Force>();
            foreach (var l in d.Loads.Where(l => l.K == "P" && l.Pat == pat && d.P.Get(l.O) != null))
                r.Add(new Force { At = d.P.Get(l.O).C, F = l.V.Take(3).ToArray(), M = l.V.Skip(3).Take(3).ToArray(), On = "P:" + l.O });
            foreach (var f in d.F)
            {
                double L = Length(d, f); double[] a = d.P.Get(f.I).C, ab = Add(d.P.Get(f.J).C, a, -1);
                foreach (var p in Points(d, f, pat)) r.Add(new Force { At = Add(a, ab, p.Item1), F = p.Item2, On = "F:" + f.Name });
                foreach (var q in Lines(d, f, pat))
                {
                    double sum = q.Item3 + q.Item4, tot = sum / 2 * (q.Item2 - q.Item1) * L;
                    double c = q.Item1 + (q.Item2 - q.Item1) * (sum == 0 ? 0.5 : (q.Item3 + 2 * q.Item4) / (3 * sum));
                    r.Add(new Force { At = Add(a, ab, c), F = Add(new double[3], q.Item5, tot), On = "F:" + f.Name });
                }
            }
            foreach (var a in d.A)
            {
                var pg = Polygon(d, a); double area = Math.Sqrt(Dot(pg[0], pg[0])); var n = Unit(pg[0]);
                foreach (var l in d.Loads.Where(l => l.K == "AU" && l.O == a.Name && l.Pat == pat))
                {
                    var e = Dir(l.Dir, Axes(n));
                    r.Add(new Force { At = pg[1], F = Add(new double[3], e, l.V[0] * area * (Projected(l.Dir) ? Math.Abs(Dot(n, e)) : 1)), On = "A:" + a.Name });
                }
                double sw = (d.LP.Get(pat)?.SW ?? 0) * AreaWeight(d, a) * area;
                if (sw != 0) r.Add(new Force { At = pg[1], F = new[] { 0, 0, -sw }, On = "A:" + a.Name });
            }
            return r;
        }
        /// <summary>Pattern names and factors of a case or combination; null when it has no static loads (modal, spectrum, other combos).</summary>
        internal static List<Tuple<string, double>> Factors(Db d, string name, bool combo, int depth = 0)
        {
            var r = new List<Tuple<string, double>>();
            if (depth > 20) return r;
            if (combo)
            {
                var c = d.RC.Get(name);
                if (c == null || c.T != 0) return null;
                for (int i = 0; i < c.CN.Count; i++)
                {
                    var sub = Factors(d, c.CN[i], c.CT[i] == eCNameType.LoadCombo, depth + 1);
                    if (sub == null) return null;
                    r.AddRange(sub.Select(t => Tuple.Create(t.Item1, t.Item2 * c.SF[i])));
                }
                return r;
            }
            var lc = d.LC.Get(name);
            if (lc == null || lc.T != eLoadCaseType.LinearStatic && lc.T != eLoadCaseType.NonlinearStatic) return null;
            for (int i = 0; i < lc.LN.Count; i++) if (d.LP.Get(lc.LN[i]) != null) r.Add(Tuple.Create(d.LP.Get(lc.LN[i]).Name, lc.SF[i]));
            string init = lc.V("Initial", 0, "");
            if (init != "") r.AddRange(Factors(d, init, false, depth + 1) ?? new List<Tuple<string, double>>());
            return r;
        }
        /// <summary>True when the case, or every case of the combination, has been run.</summary>
        internal static bool Ran(Db d, string name, bool combo, int depth = 0)
        {
            if (depth > 20) return false;
            if (!combo) return d.Ran.Contains(name, StringComparer.OrdinalIgnoreCase);
            var c = d.RC.Get(name);
            return c != null && Enumerable.Range(0, c.CN.Count).All(i => Ran(d, c.CN[i], c.CT[i] == eCNameType.LoadCombo, depth + 1));
        }
        /// <summary>The forces of a case or combination, or null when it has no results.</summary>
        internal static List<Force> Forces(Db d, string name, bool combo)
        {
            var fs = Ran(d, name, combo) ? Factors(d, name, combo) : null;
            return fs?.SelectMany(t => Pattern(d, t.Item1).Select(f => new Force { At = f.At, F = f.F.Select(x => x * t.Item2).ToArray(), M = f.M.Select(x => x * t.Item2).ToArray(), On = f.On })).ToList();
        }
        /// <summary>The selected cases and combinations that have results: (name, is combo, type label).</summary>
        internal static IEnumerable<Tuple<string, bool, string>> Output(Db d) =>
            d.OutCase.Where(n => d.LC.Get(n) != null && Forces(d, n, false) != null).Select(n => Tuple.Create(n, false, d.LC.Get(n).T == eLoadCaseType.LinearStatic ? "LinStatic" : "NonStatic"))
            .Concat(d.OutCombo.Where(n => Forces(d, n, true) != null).Select(n => Tuple.Create(n, true, "Combination")));
        /// <summary>Resultant force and moment of forces about point o.</summary>
        internal static double[][] Sum(IEnumerable<Force> fs, double[] o)
        {
            double[] F = new double[3], M = new double[3];
            foreach (var f in fs) { F = Add(F, f.F); M = Add(Add(M, f.M), Cross(Add(f.At, o, -1), f.F)); }
            return new[] { F, M };
        }
        internal static IEnumerable<Pt> Supports(Db d) => d.P.Where(p => p.R.Any(x => x) || p.K.Any(x => x != 0));
    }

    public class cAnalyze
    {
        readonly cSapModel s;
        internal cAnalyze(cSapModel s) { this.s = s; }
        /// <summary>Marks every case whose run flag is set as run and locks the model; no solver runs.</summary>
        public int RunAnalysis()
        {
            s.D.Ran = s.D.LC.Where(c => !s.D.NoRun.Contains(c.Name, StringComparer.OrdinalIgnoreCase)).Select(c => c.Name).ToList();
            s.D.Locked = true; s.D.Designed = false;
            return 0;
        }
        public int SetRunCaseFlag(string Name, bool Run, bool All = false)
        {
            var names = All ? s.D.LC.Select(c => c.Name).ToList() : s.D.LC.Get(Name) != null ? new List<string> { s.D.LC.Get(Name).Name } : null;
            if (names == null) return 1;
            s.D.NoRun.RemoveAll(n => names.Contains(n, StringComparer.OrdinalIgnoreCase));
            if (!Run) s.D.NoRun.AddRange(names);
            return 0;
        }
        public int GetRunCaseFlag(ref int NumberItems, ref string[] CaseName, ref bool[] Run)
        {
            CaseName = s.D.LC.Select(c => c.Name).ToArray(); NumberItems = CaseName.Length;
            Run = CaseName.Select(n => !s.D.NoRun.Contains(n, StringComparer.OrdinalIgnoreCase)).ToArray();
            return 0;
        }
        public int DeleteResults(string Name, bool All = false)
        {
            if (!All && s.D.LC.Get(Name) == null) return 1;
            s.D.Ran.RemoveAll(n => All || string.Equals(n, Name, StringComparison.OrdinalIgnoreCase));
            s.D.Designed = false;
            return 0;
        }
        public int SetActiveDOF(ref bool[] DOF) => U.Put(s.D.Set, "ActiveDOF", DOF.Clone());
        public int SetSolverOption_1(int SolverType, int SolverProcessType, bool Force32BitSolver, string StiffCase = "") => U.Put(s.D.Set, "Solver", SolverType, SolverProcessType, Force32BitSolver, StiffCase);
        public int SetSolverOption_3(int SolverType, int SolverProcessType, int NumberParallelRuns, int ResponseFileSizeMaxMB, int NumberAnalysisThreads, string StiffCase = "") =>
            U.Put(s.D.Set, "Solver", SolverType, SolverProcessType, NumberParallelRuns, ResponseFileSizeMaxMB, NumberAnalysisThreads, StiffCase);
    }

    public class cAnalysisResultsSetup
    {
        readonly cSapModel s;
        internal cAnalysisResultsSetup(cSapModel s) { this.s = s; }
        public int DeselectAllCasesAndCombosForOutput() { s.D.OutCase.Clear(); s.D.OutCombo.Clear(); return 0; }
        static int Sel(List<string> l, string name, bool on) { l.RemoveAll(n => string.Equals(n, name, StringComparison.OrdinalIgnoreCase)); if (on) l.Add(name); return 0; }
        public int SetCaseSelectedForOutput(string Name, bool Selected = true) => s.D.LC.Get(Name) == null ? 1 : Sel(s.D.OutCase, s.D.LC.Get(Name).Name, Selected);
        public int SetComboSelectedForOutput(string Name, bool Selected = true) => s.D.RC.Get(Name) == null ? 1 : Sel(s.D.OutCombo, s.D.RC.Get(Name).Name, Selected);
    }

    /// <summary>
    /// Results of the cases and combinations selected for output that have been run (see Calc).
    /// Base reactions are minus the resultant of the applied loads, about the origin. Joint
    /// reactions share that resultant equally among the supported points (any restraint or
    /// spring), each with the moment that keeps it in equilibrium; restraint directions are not
    /// considered. Frame forces treat each frame as a span simply supported at its ends under its
    /// own loads (see Span); T is 0. Joint displacements, mode shapes, modal results, shell stresses and
    /// story drifts need a solver and give no rows.
    /// </summary>
    public class cAnalysisResults
    {
        readonly cSapModel s;
        internal cAnalysisResults(cSapModel s) { this.s = s; Setup = new cAnalysisResultsSetup(s); }
        public cAnalysisResultsSetup Setup { get; }
        Db D => s.D;

        List<T> Pick<T>(Tab<T> t, string name, eItemTypeElm it) where T : Obj =>
            U.Items(t, name, it == eItemTypeElm.GroupElm ? eItemType.Group : it == eItemTypeElm.SelectionElm ? eItemType.SelectedObjects : eItemType.Objects);

        public int BaseReact(ref int NumberResults, ref string[] LoadCase, ref string[] StepType, ref double[] StepNum, ref double[] Fx, ref double[] Fy, ref double[] Fz,
            ref double[] Mx, ref double[] My, ref double[] Mz, ref double gx, ref double gy, ref double gz)
        {
            var o = Calc.Output(D).ToList();
            var r = o.Select(c => Calc.Sum(Calc.Forces(D, c.Item1, c.Item2), new double[3])).ToList();
            NumberResults = o.Count; LoadCase = o.Select(c => c.Item1).ToArray(); StepType = new string[o.Count].Select(x => "").ToArray(); StepNum = new double[o.Count];
            Fx = r.Select(x => -x[0][0]).ToArray(); Fy = r.Select(x => -x[0][1]).ToArray(); Fz = r.Select(x => -x[0][2]).ToArray();
            Mx = r.Select(x => -x[1][0]).ToArray(); My = r.Select(x => -x[1][1]).ToArray(); Mz = r.Select(x => -x[1][2]).ToArray();
            gx = gy = gz = 0;
            return 0;
        }

        public int JointReact(string Name, eItemTypeElm ItemTypeElm, ref int NumberResults, ref string[] Obj, ref string[] Elm, ref string[] LoadCase, ref string[] StepType,
            ref double[] StepNum, ref double[] F1, ref double[] F2, ref double[] F3, ref double[] M1, ref double[] M2, ref double[] M3)
        {
            var pts = Pick(D.P, Name, ItemTypeElm);
            if (pts.Count == 0 && ItemTypeElm == eItemTypeElm.ObjectElm) return 1;
            var sup = Calc.Supports(D).ToList();
            var rows = new List<Tuple<string, string, double[], double[]>>();
            foreach (var c in Calc.Output(D))
            {
                var fs = Calc.Forces(D, c.Item1, c.Item2);
                foreach (var p in pts.Where(sup.Contains))
                {
                    var t = Calc.Sum(fs, p.C);
                    rows.Add(Tuple.Create(p.Name, c.Item1, t[0].Select(x => -x / sup.Count).ToArray(), t[1].Select(x => -x / sup.Count).ToArray()));
                }
            }
            NumberResults = rows.Count; Obj = rows.Select(x => x.Item1).ToArray(); Elm = Obj.ToArray(); LoadCase = rows.Select(x => x.Item2).ToArray();
            StepType = rows.Select(x => "").ToArray(); StepNum = new double[rows.Count];
            F1 = rows.Select(x => x.Item3[0]).ToArray(); F2 = rows.Select(x => x.Item3[1]).ToArray(); F3 = rows.Select(x => x.Item3[2]).ToArray();
            M1 = rows.Select(x => x.Item4[0]).ToArray(); M2 = rows.Select(x => x.Item4[1]).ToArray(); M3 = rows.Select(x => x.Item4[2]).ToArray();
            return 0;
        }

        int NoRows(ref int n, params string[][] _) { n = 0; return 0; }
        public int JointDispl(string Name, eItemTypeElm ItemTypeElm, ref int NumberResults, ref string[] Obj, ref string[] Elm, ref string[] LoadCase, ref string[] StepType,
            ref double[] StepNum, ref double[] U1, ref double[] U2, ref double[] U3, ref double[] R1, ref double[] R2, ref double[] R3)
        { Obj = Elm = LoadCase = StepType = new string[0]; StepNum = U1 = U2 = U3 = R1 = R2 = R3 = new double[0]; return NoRows(ref NumberResults); }
        public int ModeShape(string Name, eItemTypeElm ItemTypeElm, ref int NumberResults, ref string[] Obj, ref string[] Elm, ref string[] LoadCase, ref string[] StepType,
            ref double[] StepNum, ref double[] U1, ref double[] U2, ref double[] U3, ref double[] R1, ref double[] R2, ref double[] R3)
        { Obj = Elm = LoadCase = StepType = new string[0]; StepNum = U1 = U2 = U3 = R1 = R2 = R3 = new double[0]; return NoRows(ref NumberResults); }
        public int AreaStressShell(string Name, eItemTypeElm ItemTypeElm, ref int NumberResults, ref string[] Obj, ref string[] Elm, ref string[] PointElm, ref string[] LoadCase,
            ref string[] StepType, ref double[] StepNum, ref double[] S11Top, ref double[] S22Top, ref double[] S12Top, ref double[] SMaxTop, ref double[] SMinTop, ref double[] SAngleTop,
            ref double[] SVMTop, ref double[] S11Bot, ref double[] S22Bot, ref double[] S12Bot, ref double[] SMaxBot, ref double[] SMinBot, ref double[] SAngleBot, ref double[] SVMBot,
            ref double[] S13Avg, ref double[] S23Avg, ref double[] SMaxAvg, ref double[] SAngleAvg)
        {
            Obj = Elm = PointElm = LoadCase = StepType = new string[0];
            StepNum = S11Top = S22Top = S12Top = SMaxTop = SMinTop = SAngleTop = SVMTop = S11Bot = S22Bot = S12Bot = SMaxBot = SMinBot = SAngleBot = SVMBot = S13Avg = S23Avg = SMaxAvg = SAngleAvg = new double[0];
            return NoRows(ref NumberResults);
        }
        public int AreaStrainShell(string Name, eItemTypeElm ItemTypeElm, ref int NumberResults, ref string[] Obj, ref string[] Elm, ref string[] PointElm, ref string[] LoadCase,
            ref string[] StepType, ref double[] StepNum, ref double[] E11Top, ref double[] E22Top, ref double[] G12Top, ref double[] EMaxTop, ref double[] EMinTop, ref double[] EAngleTop,
            ref double[] EVMTop, ref double[] E11Bot, ref double[] E22Bot, ref double[] G12Bot, ref double[] EMaxBot, ref double[] EMinBot, ref double[] EAngleBot, ref double[] EVMBot,
            ref double[] G13Avg, ref double[] G23Avg, ref double[] GMaxAvg, ref double[] GAngleAvg)
        {
            Obj = Elm = PointElm = LoadCase = StepType = new string[0];
            StepNum = E11Top = E22Top = G12Top = EMaxTop = EMinTop = EAngleTop = EVMTop = E11Bot = E22Bot = G12Bot = EMaxBot = EMinBot = EAngleBot = EVMBot = G13Avg = G23Avg = GMaxAvg = GAngleAvg = new double[0];
            return NoRows(ref NumberResults);
        }
        public int ModalPeriod(ref int NumberResults, ref string[] LoadCase, ref string[] StepType, ref double[] StepNum, ref double[] Period, ref double[] Frequency, ref double[] CircFreq, ref double[] EigenValue)
        { LoadCase = StepType = new string[0]; StepNum = Period = Frequency = CircFreq = EigenValue = new double[0]; return NoRows(ref NumberResults); }
        public int ModalParticipatingMassRatios(ref int NumberResults, ref string[] LoadCase, ref string[] StepType, ref double[] StepNum, ref double[] Period, ref double[] Ux, ref double[] Uy,
            ref double[] Uz, ref double[] SumUx, ref double[] SumUy, ref double[] SumUz, ref double[] Rx, ref double[] Ry, ref double[] Rz, ref double[] SumRx, ref double[] SumRy, ref double[] SumRz)
        { LoadCase = StepType = new string[0]; StepNum = Period = Ux = Uy = Uz = SumUx = SumUy = SumUz = Rx = Ry = Rz = SumRx = SumRy = SumRz = new double[0]; return NoRows(ref NumberResults); }
        public int ModalParticipationFactors(ref int NumberResults, ref string[] LoadCase, ref string[] StepType, ref double[] StepNum, ref double[] Period, ref double[] Ux, ref double[] Uy,
            ref double[] Uz, ref double[] Rx, ref double[] Ry, ref double[] Rz, ref double[] ModalMass, ref double[] ModalStiff)
        { LoadCase = StepType = new string[0]; StepNum = Period = Ux = Uy = Uz = Rx = Ry = Rz = ModalMass = ModalStiff = new double[0]; return NoRows(ref NumberResults); }
        public int StoryDrifts(ref int NumberResults, ref string[] Story, ref string[] LoadCase, ref string[] StepType, ref double[] StepNum, ref string[] Direction, ref double[] Drift,
            ref string[] Label, ref double[] X, ref double[] Y, ref double[] Z)
        { Story = LoadCase = StepType = Direction = Label = new string[0]; StepNum = Drift = X = Y = Z = new double[0]; return NoRows(ref NumberResults); }

        public int FrameForce(string Name, eItemTypeElm ItemTypeElm, ref int NumberResults, ref string[] Obj, ref double[] ObjSta, ref string[] Elm, ref double[] ElmSta,
            ref string[] LoadCase, ref string[] StepType, ref double[] StepNum, ref double[] P, ref double[] V2, ref double[] V3, ref double[] T, ref double[] M2, ref double[] M3)
        {
            var frames = Pick(D.F, Name, ItemTypeElm);
            if (frames.Count == 0 && ItemTypeElm == eItemTypeElm.ObjectElm) return 1;
            var rows = new List<Tuple<string, double, string, double[]>>();
            foreach (var c in Calc.Output(D))
                foreach (var f in frames)
                    foreach (var x in Stations(f)) rows.Add(Tuple.Create(f.Name, x, c.Item1, Span(f, Calc.Factors(D, c.Item1, c.Item2), x)));
            NumberResults = rows.Count; Obj = rows.Select(r => r.Item1).ToArray(); Elm = Obj.ToArray(); ObjSta = rows.Select(r => r.Item2).ToArray(); ElmSta = ObjSta.ToArray();
            LoadCase = rows.Select(r => r.Item3).ToArray(); StepType = rows.Select(r => "").ToArray(); StepNum = new double[rows.Count];
            P = rows.Select(r => r.Item4[0]).ToArray(); V2 = rows.Select(r => r.Item4[1]).ToArray(); V3 = rows.Select(r => r.Item4[2]).ToArray();
            T = new double[rows.Count]; M2 = rows.Select(r => r.Item4[3]).ToArray(); M3 = rows.Select(r => r.Item4[4]).ToArray();
            return 0;
        }
        /// <summary>Stations along a frame: equal segments, as many as SetOutputStations asks (default 2).</summary>
        internal IEnumerable<double> Stations(Fr f)
        {
            double L = Calc.Length(D, f);
            int n = f.V("OutputStations", 0, 2) == 1 ? (int)Math.Ceiling(L / Math.Max(1e-9, f.V("OutputStations", 1, L))) : Math.Max(2, f.V("OutputStations", 2, 2));
            return Enumerable.Range(0, n + 1).Select(i => L * i / n);
        }
        /// <summary>
        /// P, V2, V3, M2, M3 at distance x of frame f simply supported at its ends (axially at I)
        /// under the given patterns and factors: V is the reaction at I less the load before x,
        /// M minus the moment of those about x (M3 from loads along 2, M2 from loads along 3), so
        /// gravity on a beam gives V2 negative at I and M3 positive at mid-span.
        /// </summary>
        internal double[] Span(Fr f, List<Tuple<string, double>> pats, double x)
        {
            double L = Calc.Length(D, f); var ax = Calc.Axes(D, f); var r = new double[5];
            // A load piece: (position of the whole, force of the whole, position of the part before x, force of that part).
            var pieces = new List<Tuple<double, double[], double, double[]>>();
            foreach (var pf in pats)
            {
                foreach (var p in Calc.Points(D, f, pf.Item1))
                {
                    double c = p.Item1 * L; var F = p.Item2.Select(v => v * pf.Item2).ToArray();
                    pieces.Add(Tuple.Create(c, F, c, c < x || x >= L ? F : new double[3]));
                }
                foreach (var q in Calc.Lines(D, f, pf.Item1))
                {
                    double a = q.Item1 * L, b = q.Item2 * L;
                    Func<double, Tuple<double, double[]>> part = e =>
                    {
                        double qe = b > a ? q.Item3 + (q.Item4 - q.Item3) * (e - a) / (b - a) : q.Item3, sum = q.Item3 + qe;
                        return Tuple.Create(a + (e - a) * (sum == 0 ? 0.5 : (q.Item3 + 2 * qe) / (3 * sum)), q.Item5.Select(v => v * sum / 2 * (e - a) * pf.Item2).ToArray());
                    };
                    var whole = part(b); var left = part(Math.Min(Math.Max(x, a), b));
                    pieces.Add(Tuple.Create(whole.Item1, whole.Item2, left.Item1, left.Item2));
                }
            }
            foreach (var t in pieces)
            {
                r[0] += Calc.Dot(t.Item2, ax[0]) - Calc.Dot(t.Item4, ax[0]);
                for (int k = 1; k <= 2; k++)
                {
                    double R = Calc.Dot(t.Item2, ax[k]) * (L - t.Item1) / L, l = Calc.Dot(t.Item4, ax[k]);
                    r[k] += R - l; r[k + 2] += l * (x - t.Item3) - R * x;
                }
            }
            return new[] { r[0], r[1], r[2], r[4], r[3] };
        }
    }
}
