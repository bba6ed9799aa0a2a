// Stands in for the ETABS API's model objects and definitions on them: point, frame, area and
// link objects (cPointObj, cFrameObj, cAreaObj, cLinkObj), groups (cGroup), stories (cStory),
// diaphragms (cDiaphragm), grid systems (cGridSys) and functions (cFunction). Everything is kept
// in the model of the owning cSapModel; coordinate systems other than Global are not modelled.
using System;
using System.Collections.Generic;
using System.Linq;

namespace ETABSv1
{
    public class cPointObj
    {
        readonly cSapModel s;
        internal cPointObj(cSapModel s) { this.s = s; }
        Tab<Pt> T => s.D.P;
        /// <summary>Unless MergeOff, a point at the same place (within 1e-6) is reused and its name returned.</summary>
        public int AddCartesian(double x, double y, double z, ref string Name, string UserName = "", string CSys = "Global", bool MergeOff = false, int MergeNumber = 0)
        {
            var same = MergeOff ? null : T.FirstOrDefault(p => Math.Abs(p.C[0] - x) < 1e-6 && Math.Abs(p.C[1] - y) < 1e-6 && Math.Abs(p.C[2] - z) < 1e-6);
            if (same != null) { Name = same.Name; return 0; }
            Name = U.Next(T, UserName);
            T.Add(new Pt { Name = Name, C = new[] { x, y, z } });
            return 0;
        }
        public int GetNameList(ref int NumberNames, ref string[] MyName) => U.List(T.Select(p => p.Name), ref NumberNames, ref MyName);
        public int GetCoordCartesian(string Name, ref double x, ref double y, ref double z, string CSys = "Global")
        {
            var p = T.Get(Name);
            if (p == null) return 1;
            x = p.C[0]; y = p.C[1]; z = p.C[2];
            return 0;
        }
        public int GetSpecialPoint(string Name, ref bool SpecialPoint) { var p = T.Get(Name); if (p == null) return 1; SpecialPoint = p.Special; return 0; }
        public int SetSpecialPoint(string Name, bool SpecialPoint, eItemType ItemType = eItemType.Objects) => U.Each(T, Name, ItemType, p => p.Special = SpecialPoint);
        /// <summary>Removes the special flag; a point then joined to nothing is deleted.</summary>
        public int DeleteSpecialPoint(string Name, eItemType ItemType = eItemType.Objects) => U.Each(T, Name, ItemType, p =>
        {
            int n = 0; p.Special = false;
            if (GetCommonTo(p.Name, ref n) == 0 && n == 0) { T.Remove(p.Name); s.D.Loads.RemoveAll(l => l.K == "P" && l.O == p.Name); }
        });
        /// <summary>The number of frames, areas and links joined to the point.</summary>
        public int GetCommonTo(string Name, ref int CommonTo)
        {
            if (T.Get(Name) == null) return 1;
            Func<string, bool> eq = x => string.Equals(x, Name, StringComparison.OrdinalIgnoreCase);
            CommonTo = s.D.F.Count(f => eq(f.I) || eq(f.J)) + s.D.L.Count(l => eq(l.I) || eq(l.J)) + s.D.A.Count(a => a.P.Any(eq));
            return 0;
        }
        public int GetRestraint(string Name, ref bool[] Value) { var p = T.Get(Name); if (p == null) return 1; Value = (bool[])p.R.Clone(); return 0; }
        public int SetRestraint(string Name, ref bool[] Value, eItemType ItemType = eItemType.Objects) { var v = (bool[])Value.Clone(); return U.Each(T, Name, ItemType, p => p.R = v); }
        public int DeleteRestraint(string Name, eItemType ItemType = eItemType.Objects) => U.Each(T, Name, ItemType, p => p.R = new bool[6]);
        public int GetSpring(string Name, ref double[] k) { var p = T.Get(Name); if (p == null) return 1; k = (double[])p.K.Clone(); return 0; }
        /// <summary>Local springs are kept as given (only Global coordinates are modelled).</summary>
        public int SetSpring(string Name, ref double[] k, eItemType ItemType = eItemType.Objects, bool IsLocalCSys = false, bool Replace = false)
        {
            var v = (double[])k.Clone();
            return U.Each(T, Name, ItemType, p => { for (int i = 0; i < 6; i++) p.K[i] = Replace ? v[i] : p.K[i] + v[i]; });
        }
        public int SetDiaphragm(string Name, eDiaphragmOption DiaphragmOption, string DiaphragmName = "", eItemType ItemType = eItemType.Objects) =>
            U.Each(T, Name, ItemType, p => p.Dia = DiaphragmOption == eDiaphragmOption.DefinedDiaphragm ? DiaphragmName : "");
        public int SetGroupAssign(string Name, string GroupName, bool Remove = false, eItemType ItemType = eItemType.Objects) =>
            U.Items(T, Name, ItemType).Select(p => U.Group(p, GroupName, Remove, s.D)).DefaultIfEmpty(1).Max();
        public int GetLoadForce(string Name, ref int NumberItems, ref string[] PointName, ref string[] LoadPat, ref int[] LCStep, ref string[] CSys,
            ref double[] F1, ref double[] F2, ref double[] F3, ref double[] M1, ref double[] M2, ref double[] M3, eItemType ItemType = eItemType.Objects)
        {
            var l = Loads.Of(s, T, "P", Name, ItemType);
            if (l == null) return 1;
            NumberItems = l.Count; PointName = l.Select(x => x.O).ToArray(); LoadPat = l.Select(x => x.Pat).ToArray(); LCStep = new int[l.Count]; CSys = l.Select(x => x.CSys).ToArray();
            F1 = l.Select(x => x.V[0]).ToArray(); F2 = l.Select(x => x.V[1]).ToArray(); F3 = l.Select(x => x.V[2]).ToArray();
            M1 = l.Select(x => x.V[3]).ToArray(); M2 = l.Select(x => x.V[4]).ToArray(); M3 = l.Select(x => x.V[5]).ToArray();
            return 0;
        }
        public int DeleteLoadForce(string Name, string LoadPat, eItemType ItemType = eItemType.Objects) => Loads.Delete(s, T, "P", Name, LoadPat, ItemType);
        /// <summary>Value: F1, F2, F3, M1, M2, M3; without Replace, added to the point's load of the pattern.</summary>
        public int SetLoadForce(string Name, string LoadPat, ref double[] Value, bool Replace = false, string CSys = "Global", eItemType ItemType = eItemType.Objects)
        {
            var v = Value; var pat = s.D.LP.Get(LoadPat);
            if (pat == null || v == null || v.Length < 6) return 1;
            return U.Each(T, Name, ItemType, p => Loads.Set(s, "P", p.Name, pat.Name, Replace, new Ld { CSys = CSys, V = v.Take(6).ToArray() }, true));
        }
    }

    public class cFrameObj
    {
        readonly cSapModel s;
        internal cFrameObj(cSapModel s) { this.s = s; }
        Tab<Fr> T => s.D.F;
        int Do(string n, eItemType t, Action<Fr> a) => U.Each(T, n, t, a);
        public int AddByPoint(string Point1, string Point2, ref string Name, string PropName = "Default", string UserName = "")
        {
            if (s.D.P.Get(Point1) == null || s.D.P.Get(Point2) == null || string.Equals(Point1, Point2, StringComparison.OrdinalIgnoreCase)) return 1;
            Name = U.Next(T, UserName);
            T.Add(new Fr { Name = Name, I = s.D.P.Get(Point1).Name, J = s.D.P.Get(Point2).Name, Sec = PropName });
            return 0;
        }
        public int ChangeName(string Name, string NewName)
        {
            var f = T.Get(Name);
            if (f == null || T.Contains(NewName)) return 1;
            s.D.Loads.Where(l => l.K[0] == 'F' && l.O == f.Name).ToList().ForEach(l => l.O = NewName);
            T.Rename(f, NewName);
            return 0;
        }
        public int Delete(string Name, eItemType ItemType = eItemType.Objects) =>
            Do(Name, ItemType, f => { T.Remove(f.Name); s.D.Loads.RemoveAll(l => l.K[0] == 'F' && l.O == f.Name); });
        public int GetNameList(ref int NumberNames, ref string[] MyName) => U.List(T.Select(f => f.Name), ref NumberNames, ref MyName);
        public int GetPoints(string Name, ref string Point1, ref string Point2) { var f = T.Get(Name); if (f == null) return 1; Point1 = f.I; Point2 = f.J; return 0; }
        public int GetSection(string Name, ref string PropName, ref string SAuto) { var f = T.Get(Name); if (f == null) return 1; PropName = f.Sec; SAuto = s.D.S.Get(f.Sec)?.T == (int)eFramePropType.Auto ? f.Sec : ""; return 0; }
        public int SetSection(string Name, string PropName, eItemType ItemType = eItemType.Objects) => Do(Name, ItemType, f => f.Sec = PropName);
        public int GetGUID(string Name, ref string GUID) { var f = T.Get(Name); if (f == null) return 1; GUID = f.Guid; return 0; }
        public int SetGUID(string Name, string GUID = "") { var f = T.Get(Name); if (f == null) return 1; f.Guid = GUID == "" ? System.Guid.NewGuid().ToString() : GUID; return 0; }
        /// <summary>
        /// Advanced is always false in this stub, whereas ETABS reports whether advanced local axes
        /// are assigned to the frame.
        /// </summary>
        public int GetLocalAxes(string Name, ref double Ang, ref bool Advanced) { var f = T.Get(Name); if (f == null) return 1; Ang = f.Ang; Advanced = false; return 0; }
        public int SetLocalAxes(string Name, double Ang, eItemType ItemType = eItemType.Objects) => Do(Name, ItemType, f => f.Ang = Ang);
        public int GetReleases(string Name, ref bool[] ii, ref bool[] jj, ref double[] StartValue, ref double[] EndValue)
        {
            var f = T.Get(Name);
            if (f == null) return 1;
            ii = (bool[])f.RI.Clone(); jj = (bool[])f.RJ.Clone(); StartValue = (double[])f.SI.Clone(); EndValue = (double[])f.SJ.Clone();
            return 0;
        }
        public int SetReleases(string Name, ref bool[] ii, ref bool[] jj, ref double[] StartValue, ref double[] EndValue, eItemType ItemType = eItemType.Objects)
        {
            bool[] a = (bool[])ii.Clone(), b = (bool[])jj.Clone(); double[] c = (double[])StartValue.Clone(), d = (double[])EndValue.Clone();
            return Do(Name, ItemType, f => { f.RI = a; f.RJ = b; f.SI = c; f.SJ = d; });
        }
        public int GetModifiers(string Name, ref double[] Value) { var f = T.Get(Name); if (f == null) return 1; Value = (double[])f.Mod.Clone(); return 0; }
        public int SetModifiers(string Name, ref double[] Value, eItemType ItemType = eItemType.Objects) { var v = (double[])Value.Clone(); return Do(Name, ItemType, f => f.Mod = v); }
        public int GetInsertionPoint(string Name, ref int CardinalPoint, ref bool Mirror2, ref bool StiffTransform, ref double[] Offset1, ref double[] Offset2, ref string CSys)
        {
            var f = T.Get(Name);
            if (f == null) return 1;
            CardinalPoint = f.V("Insertion", 0, 10); Mirror2 = f.V("Insertion", 1, false); StiffTransform = f.V("Insertion", 3, false);
            Offset1 = (double[])f.V("Insertion", 4, new double[3]).Clone(); Offset2 = (double[])f.V("Insertion", 5, new double[3]).Clone(); CSys = f.V("Insertion", 6, "Local");
            return 0;
        }
        public int SetInsertionPoint(string Name, int CardinalPoint, bool Mirror2, bool StiffTransform, ref double[] Offset1, ref double[] Offset2, string CSys = "Local", eItemType ItemType = eItemType.Objects) =>
            SetInsertionPoint_1(Name, CardinalPoint, Mirror2, false, StiffTransform, ref Offset1, ref Offset2, CSys, ItemType);
        public int SetInsertionPoint_1(string Name, int CardinalPoint, bool Mirror2, bool Mirror3, bool StiffTransform, ref double[] Offset1, ref double[] Offset2, string CSys = "Local", eItemType ItemType = eItemType.Objects)
        {
            var v = new object[] { CardinalPoint, Mirror2, Mirror3, StiffTransform, (double[])Offset1.Clone(), (double[])Offset2.Clone(), CSys };
            return Do(Name, ItemType, f => f.X["Insertion"] = v);
        }
        public int SetEndLengthOffset(string Name, bool AutoOffset, double Length1, double Length2, double rz, eItemType ItemType = eItemType.Objects) =>
            Do(Name, ItemType, f => U.Put(f, "EndLengthOffset", AutoOffset, Length1, Length2, rz));
        public int SetDesignProcedure(string Name, int MyType, eItemType ItemType = eItemType.Objects) => Do(Name, ItemType, f => U.Put(f, "DesignProcedure", MyType));
        public int SetOutputStations(string Name, int MyType, double MaxSegSize, int MinSections, bool NoOutPutAndDesignAtElementEnds = false, bool NoOutPutAndDesignAtPointLoads = false, eItemType ItemType = eItemType.Objects) =>
            Do(Name, ItemType, f => U.Put(f, "OutputStations", MyType, MaxSegSize, MinSections, NoOutPutAndDesignAtElementEnds, NoOutPutAndDesignAtPointLoads));
        public int SetTCLimits(string Name, bool LimitCompressionExists, double LimitCompression, bool LimitTensionExists, double LimitTension, eItemType ItemType = eItemType.Objects) =>
            Do(Name, ItemType, f => U.Put(f, "TCLimits", LimitCompressionExists, LimitCompression, LimitTensionExists, LimitTension));
        public int SetSpringAssignment(string Name, string SpringProp, eItemType ItemType = eItemType.Objects) =>
            s.D.LSpr.Get(SpringProp) == null ? 1 : Do(Name, ItemType, f => U.Put(f, "Spring", SpringProp));
        public int SetGroupAssign(string Name, string GroupName, bool Remove = false, eItemType ItemType = eItemType.Objects) =>
            U.Items(T, Name, ItemType).Select(f => U.Group(f, GroupName, Remove, s.D)).DefaultIfEmpty(1).Max();
        /// <summary>The frame's own name as label, and the story whose elevation equals the higher end (or "").</summary>
        public int GetLabelFromName(string Name, ref string Label, ref string Story)
        {
            var f = T.Get(Name);
            if (f == null) return 1;
            double z = Math.Max(s.D.P.Get(f.I).C[2], s.D.P.Get(f.J).C[2]);
            // The label returned is the frame's unique name, whereas ETABS keeps an object's label
            // apart from its unique name.
            Label = f.Name; Story = s.D.St.FirstOrDefault(t => Math.Abs(t.Z - z) < 1e-6)?.Name ?? "";
            return 0;
        }
        public int GetLoadPoint(string Name, ref int NumberItems, ref string[] FrameName, ref string[] LoadPat, ref int[] MyType, ref string[] CSys, ref int[] Dir,
            ref double[] RelDist, ref double[] Dist, ref double[] Val, eItemType ItemType = eItemType.Objects)
        {
            var l = Loads.Of(s, T, "FP", Name, ItemType);
            if (l == null) return 1;
            NumberItems = l.Count; FrameName = l.Select(x => x.O).ToArray(); LoadPat = l.Select(x => x.Pat).ToArray(); MyType = l.Select(x => x.Type).ToArray();
            CSys = l.Select(x => x.CSys).ToArray(); Dir = l.Select(x => x.Dir).ToArray();
            RelDist = l.Select(x => x.V[0]).ToArray(); Dist = l.Select(x => x.V[1]).ToArray(); Val = l.Select(x => x.V[2]).ToArray();
            return 0;
        }
        public int GetLoadDistributed(string Name, ref int NumberItems, ref string[] FrameName, ref string[] LoadPat, ref int[] MyType, ref string[] CSys, ref int[] Dir,
            ref double[] RD1, ref double[] RD2, ref double[] Dist1, ref double[] Dist2, ref double[] Val1, ref double[] Val2, eItemType ItemType = eItemType.Objects)
        {
            var l = Loads.Of(s, T, "FD", Name, ItemType);
            if (l == null) return 1;
            NumberItems = l.Count; FrameName = l.Select(x => x.O).ToArray(); LoadPat = l.Select(x => x.Pat).ToArray(); MyType = l.Select(x => x.Type).ToArray();
            CSys = l.Select(x => x.CSys).ToArray(); Dir = l.Select(x => x.Dir).ToArray();
            RD1 = l.Select(x => x.V[0]).ToArray(); RD2 = l.Select(x => x.V[1]).ToArray(); Dist1 = l.Select(x => x.V[2]).ToArray(); Dist2 = l.Select(x => x.V[3]).ToArray();
            Val1 = l.Select(x => x.V[4]).ToArray(); Val2 = l.Select(x => x.V[5]).ToArray();
            return 0;
        }
        public int GetLoadTemperature(string Name, ref int NumberItems, ref string[] FrameName, ref string[] LoadPat, ref int[] MyType, ref double[] Val, ref string[] PatternName, eItemType ItemType = eItemType.Objects)
        {
            var l = Loads.Of(s, T, "FT", Name, ItemType);
            if (l == null) return 1;
            NumberItems = l.Count; FrameName = l.Select(x => x.O).ToArray(); LoadPat = l.Select(x => x.Pat).ToArray(); MyType = l.Select(x => x.Type).ToArray();
            Val = l.Select(x => x.V[0]).ToArray(); PatternName = l.Select(x => x.S).ToArray();
            return 0;
        }
        public int DeleteLoadPoint(string Name, string LoadPat, eItemType ItemType = eItemType.Objects) => Loads.Delete(s, T, "FP", Name, LoadPat, ItemType);
        /// <summary>Dist is relative (0-1) when RelDist, else a length from end I; MyType 1 force, 2 moment.</summary>
        public int SetLoadPoint(string Name, string LoadPat, int MyType, int Dir, double Dist, double Val, string CSys = "Global", bool RelDist = true, bool Replace = true, eItemType ItemType = eItemType.Objects)
        {
            var pat = s.D.LP.Get(LoadPat);
            if (pat == null) return 1;
            return U.Each(T, Name, ItemType, f =>
            {
                double L = Calc.Length(s.D, f), rel = RelDist ? Dist : L > 0 ? Dist / L : 0;
                Loads.Set(s, "FP", f.Name, pat.Name, Replace, new Ld { Type = MyType, Dir = Dir, CSys = CSys, V = new[] { rel, rel * L, Val } }, false);
            });
        }
        /// <summary>A load varying linearly from Val1 at Dist1 to Val2 at Dist2 (relative when RelDist).</summary>
        public int SetLoadDistributed(string Name, string LoadPat, int MyType, int Dir, double Dist1, double Dist2, double Val1, double Val2, string CSys = "Global", bool RelDist = true, bool Replace = true, eItemType ItemType = eItemType.Objects)
        {
            var pat = s.D.LP.Get(LoadPat);
            if (pat == null) return 1;
            return U.Each(T, Name, ItemType, f =>
            {
                double L = Calc.Length(s.D, f), r1 = RelDist ? Dist1 : L > 0 ? Dist1 / L : 0, r2 = RelDist ? Dist2 : L > 0 ? Dist2 / L : 0;
                Loads.Set(s, "FD", f.Name, pat.Name, Replace, new Ld { Type = MyType, Dir = Dir, CSys = CSys, V = new[] { r1, r2, r1 * L, r2 * L, Val1, Val2 } }, false);
            });
        }
        public int SetLoadTemperature(string Name, string LoadPat, int MyType, double Val, string PatternName = "", bool Replace = true, eItemType ItemType = eItemType.Objects)
        {
            var pat = s.D.LP.Get(LoadPat);
            if (pat == null) return 1;
            return U.Each(T, Name, ItemType, f => Loads.Set(s, "FT", f.Name, pat.Name, Replace, new Ld { Type = MyType, S = PatternName ?? "", V = new[] { Val } }, false));
        }
        public int DeleteLoadDistributed(string Name, string LoadPat, eItemType ItemType = eItemType.Objects) => Loads.Delete(s, T, "FD", Name, LoadPat, ItemType);
    }

    public class cAreaObj
    {
        readonly cSapModel s;
        internal cAreaObj(cSapModel s) { this.s = s; }
        Tab<Ar> T => s.D.A;
        int Do(string n, eItemType t, Action<Ar> a) => U.Each(T, n, t, a);
        public int AddByPoint(int NumberPoints, ref string[] Point, ref string Name, string PropName = "Default", string UserName = "")
        {
            if (NumberPoints < 3 || Point.Take(NumberPoints).Any(p => s.D.P.Get(p) == null)) return 1;
            Name = U.Next(T, UserName);
            T.Add(new Ar { Name = Name, P = Point.Take(NumberPoints).Select(p => s.D.P.Get(p).Name).ToArray(), Prop = PropName });
            return 0;
        }
        public int Delete(string Name, eItemType ItemType = eItemType.Objects) =>
            Do(Name, ItemType, a => { T.Remove(a.Name); s.D.Loads.RemoveAll(l => l.K[0] == 'A' && l.O == a.Name); });
        public int GetNameList(ref int NumberNames, ref string[] MyName) => U.List(T.Select(a => a.Name), ref NumberNames, ref MyName);
        public int GetPoints(string Name, ref int NumberPoints, ref string[] Point) { var a = T.Get(Name); if (a == null) return 1; Point = (string[])a.P.Clone(); NumberPoints = Point.Length; return 0; }
        public int GetProperty(string Name, ref string PropName) { var a = T.Get(Name); if (a == null) return 1; PropName = a.Opening ? "None" : a.Prop; return 0; }
        public int GetGUID(string Name, ref string GUID) { var a = T.Get(Name); if (a == null) return 1; GUID = a.Guid; return 0; }
        public int GetLabelFromName(string Name, ref string Label, ref string Story)
        {
            var a = T.Get(Name);
            if (a == null) return 1;
            double z = a.P.Max(p => s.D.P.Get(p).C[2]);
            // As for frames, the label is the area's unique name, whereas ETABS keeps a label
            // apart from the unique name.
            Label = a.Name; Story = s.D.St.FirstOrDefault(t => Math.Abs(t.Z - z) < 1e-6)?.Name ?? "";
            return 0;
        }
        /// <summary>Areas are kept with straight edges only.</summary>
        public int GetCurvedEdges(string Name, ref int NumberEdges, ref int[] CurveType, ref double[] Tension, ref int[] NumPoints, ref double[] gx, ref double[] gy, ref double[] gz)
        {
            var a = T.Get(Name);
            if (a == null) return 1;
            NumberEdges = a.P.Length; CurveType = new int[NumberEdges]; Tension = new double[NumberEdges]; NumPoints = new int[NumberEdges];
            gx = new double[0]; gy = new double[0]; gz = new double[0];
            return 0;
        }
        public int GetPier(string Name, ref string PierName) { var a = T.Get(Name); if (a == null) return 1; PierName = a.Pier; return 0; }
        public int SetPier(string Name, string PierName, eItemType ItemType = eItemType.Objects) => Do(Name, ItemType, a => a.Pier = PierName);
        public int GetSpandrel(string Name, ref string SpandrelName) { var a = T.Get(Name); if (a == null) return 1; SpandrelName = a.Spandrel; return 0; }
        public int SetSpandrel(string Name, string SpandrelName, eItemType ItemType = eItemType.Objects) => Do(Name, ItemType, a => a.Spandrel = SpandrelName);
        public int SetDiaphragm(string Name, string DiaphragmName, eItemType ItemType = eItemType.Objects) => Do(Name, ItemType, a => a.Dia = DiaphragmName);
        public int SetOpening(string Name, bool IsOpening, eItemType ItemType = eItemType.Objects) => Do(Name, ItemType, a => a.Opening = IsOpening);
        public int SetLocalAxes(string Name, double Ang, eItemType ItemType = eItemType.Objects) => Do(Name, ItemType, a => a.Ang = Ang);
        public int SetModifiers(string Name, ref double[] Value, eItemType ItemType = eItemType.Objects) { var v = (double[])Value.Clone(); return Do(Name, ItemType, a => a.Mod = v); }
        public int SetEdgeConstraint(string Name, bool ConstraintExists, eItemType ItemType = eItemType.Objects) => Do(Name, ItemType, a => U.Put(a, "EdgeConstraint", ConstraintExists));
        public int SetSpringAssignment(string Name, string SpringProp, eItemType ItemType = eItemType.Objects) =>
            s.D.ASpr.Get(SpringProp) == null ? 1 : Do(Name, ItemType, a => U.Put(a, "Spring", SpringProp));
        public int SetGroupAssign(string Name, string GroupName, bool Remove = false, eItemType ItemType = eItemType.Objects) =>
            U.Items(T, Name, ItemType).Select(a => U.Group(a, GroupName, Remove, s.D)).DefaultIfEmpty(1).Max();
        /// <summary>Dir: 1-3 local, 4-6 global X, Y, Z, 7-9 projected, 10 gravity (-Z), 11 projected gravity.</summary>
        public int SetLoadUniform(string Name, string LoadPat, double Value, int Dir, bool Replace = true, string CSys = "Global", eItemType ItemType = eItemType.Objects)
        {
            if (s.D.LP.Get(LoadPat) == null) return 1;
            return Do(Name, ItemType, a =>
            {
                if (Replace) s.D.Loads.RemoveAll(l => l.K == "AU" && l.O == a.Name && l.Pat == LoadPat);
                s.D.Loads.Add(new Ld { K = "AU", O = a.Name, Pat = s.D.LP.Get(LoadPat).Name, Dir = Dir, CSys = CSys, V = new[] { Value } });
            });
        }
        public int GetLoadUniform(string Name, ref int NumberItems, ref string[] AreaName, ref string[] LoadPat, ref string[] CSys, ref int[] Dir, ref double[] Value, eItemType ItemType = eItemType.Objects)
        {
            var l = Loads.Of(s, T, "AU", Name, ItemType);
            if (l == null) return 1;
            NumberItems = l.Count; AreaName = l.Select(x => x.O).ToArray(); LoadPat = l.Select(x => x.Pat).ToArray(); CSys = l.Select(x => x.CSys).ToArray();
            Dir = l.Select(x => x.Dir).ToArray(); Value = l.Select(x => x.V[0]).ToArray();
            return 0;
        }
        public int DeleteLoadUniform(string Name, string LoadPat, eItemType ItemType = eItemType.Objects) => Loads.Delete(s, T, "AU", Name, LoadPat, ItemType);
        public int SetLoadTemperature(string Name, string LoadPat, int MyType, double Value, string PatternName = "", bool Replace = true, eItemType ItemType = eItemType.Objects)
        {
            if (s.D.LP.Get(LoadPat) == null) return 1;
            return Do(Name, ItemType, a =>
            {
                if (Replace) s.D.Loads.RemoveAll(l => l.K == "AT" && l.O == a.Name && l.Pat == LoadPat);
                s.D.Loads.Add(new Ld { K = "AT", O = a.Name, Pat = s.D.LP.Get(LoadPat).Name, Type = MyType, S = PatternName, V = new[] { Value } });
            });
        }
    }

    public class cLinkObj
    {
        readonly cSapModel s;
        internal cLinkObj(cSapModel s) { this.s = s; }
        Tab<Lk> T => s.D.L;
        public int AddByPoint(string Point1, string Point2, ref string Name, bool IsSingleJoint = false, string PropName = "Default", string UserName = "")
        {
            if (s.D.P.Get(Point1) == null || (!IsSingleJoint && s.D.P.Get(Point2) == null)) return 1;
            Name = U.Next(T, UserName);
            T.Add(new Lk { Name = Name, I = s.D.P.Get(Point1).Name, J = IsSingleJoint ? "" : s.D.P.Get(Point2).Name, Prop = PropName });
            return 0;
        }
        public int Delete(string Name, eItemType ItemType = eItemType.Objects) => U.Each(T, Name, ItemType, l => T.Remove(l.Name));
        public int GetNameList(ref int NumberNames, ref string[] MyName) => U.List(T.Select(l => l.Name), ref NumberNames, ref MyName);
        public int GetPoints(string Name, ref string Point1, ref string Point2) { var l = T.Get(Name); if (l == null) return 1; Point1 = l.I; Point2 = l.J; return 0; }
        public int GetProperty(string Name, ref string PropName) { var l = T.Get(Name); if (l == null) return 1; PropName = l.Prop; return 0; }
        public int GetGUID(string Name, ref string GUID) { var l = T.Get(Name); if (l == null) return 1; GUID = l.Guid; return 0; }
        public int SetGUID(string Name, string GUID = "") { var l = T.Get(Name); if (l == null) return 1; l.Guid = GUID == "" ? System.Guid.NewGuid().ToString() : GUID; return 0; }
        public int GetLocalAxes(string Name, ref double Ang, ref bool Advanced) { var l = T.Get(Name); if (l == null) return 1; Ang = l.Ang; Advanced = l.X.ContainsKey("Advanced"); return 0; }
        public int SetLocalAxes(string Name, double Ang, eItemType ItemType = eItemType.Objects) => U.Each(T, Name, ItemType, l => l.Ang = Ang);
        public int SetLocalAxesAdvanced(string Name, bool Activate, int AxVectOpt, string AxCSys, ref int[] AxDir, ref string[] AxPt, ref double[] AxVect,
            int Plane2, int PlVectOpt, string PlCSys, ref int[] PlDir, ref string[] PlPt, ref double[] PlVect, eItemType ItemType = eItemType.Objects)
        {
            var v = new object[] { AxVectOpt, AxCSys, AxDir.Clone(), AxPt.Clone(), AxVect.Clone(), Plane2, PlVectOpt, PlCSys, PlDir.Clone(), PlPt.Clone(), PlVect.Clone() };
            return U.Each(T, Name, ItemType, l => { if (Activate) l.X["Advanced"] = v; else l.X.Remove("Advanced"); });
        }
        public int SetGroupAssign(string Name, string GroupName, bool Remove = false, eItemType ItemType = eItemType.Objects) =>
            U.Items(T, Name, ItemType).Select(l => U.Group(l, GroupName, Remove, s.D)).DefaultIfEmpty(1).Max();
    }

    /// <summary>Object types in assignments: 1 point, 2 frame, 5 area, 7 link.</summary>
    public class cGroup
    {
        readonly cSapModel s;
        internal cGroup(cSapModel s) { this.s = s; }
        public int SetGroup(string Name, int color = -1, params bool[] SpecifiedFor) { var g = s.D.Grp.Get(Name) ?? s.D.Grp.Put(new Obj { Name = Name }); return U.Put(g, "Group", color, SpecifiedFor); }
        public int GetNameList(ref int NumberNames, ref string[] MyName) => U.List(s.D.Grp.Select(g => g.Name), ref NumberNames, ref MyName);
        public int GetAssignments(string Name, ref int NumberItems, ref int[] ObjectType, ref string[] ObjectName)
        {
            if (s.D.Grp.Get(Name) == null) return 1;
            var l = new[] { 1, 2, 5, 7 }.SelectMany(k => s.D.Objects(k).Where(o => o.G.Contains(Name, StringComparer.OrdinalIgnoreCase)).Select(o => (k, o.Name))).ToList();
            NumberItems = l.Count; ObjectType = l.Select(x => x.k).ToArray(); ObjectName = l.Select(x => x.Name).ToArray();
            return 0;
        }
    }

    /// <summary>Stories are listed from the base ("Base") up; SetStories takes the base elevation first.</summary>
    public class cStory
    {
        readonly cSapModel s;
        internal cStory(cSapModel s) { this.s = s; }
        public int GetStories(ref int NumberStories, ref string[] StoryNames, ref double[] StoryElevations, ref double[] StoryHeights, ref bool[] IsMasterStory,
            ref string[] SimilarToStory, ref bool[] SpliceAbove, ref double[] SpliceHeight)
        {
            var l = s.D.St.ToList();
            NumberStories = l.Count + 1;
            StoryNames = new[] { "Base" }.Concat(l.Select(t => t.Name)).ToArray(); StoryElevations = new[] { s.D.BaseZ }.Concat(l.Select(t => t.Z)).ToArray();
            StoryHeights = new[] { 0.0 }.Concat(l.Select(t => t.H)).ToArray(); IsMasterStory = new[] { false }.Concat(l.Select(t => t.Master)).ToArray();
            SimilarToStory = new[] { "" }.Concat(l.Select(t => t.Similar)).ToArray(); SpliceAbove = new[] { false }.Concat(l.Select(t => t.Splice)).ToArray();
            SpliceHeight = new[] { 0.0 }.Concat(l.Select(t => t.SpliceH)).ToArray();
            return 0;
        }
        /// <summary>Replaces all stories. Heights, when not given, come from the elevations.</summary>
        public int SetStories(string[] StoryNames, double[] StoryElevations, double[] StoryHeights, bool[] IsMasterStory, string[] SimilarToStory, bool[] SpliceAbove, double[] SpliceHeight)
        {
            int n = StoryNames.Length;
            if (n == 0 || StoryElevations.Length != n + 1 || StoryNames.Distinct(StringComparer.OrdinalIgnoreCase).Count() != n) return 1;
            s.D.St.Clear(); s.D.BaseZ = StoryElevations[0];
            for (int i = 0; i < n; i++)
                s.D.St.Add(new Story
                {
                    Name = StoryNames[i], Z = StoryElevations[i + 1], H = StoryHeights.Length > i ? StoryHeights[i] : StoryElevations[i + 1] - StoryElevations[i],
                    Master = IsMasterStory.Length > i && IsMasterStory[i], Similar = SimilarToStory.Length > i ? SimilarToStory[i] ?? "" : "",
                    Splice = SpliceAbove.Length > i && SpliceAbove[i], SpliceH = U.D(SpliceHeight, i)
                });
            return 0;
        }
        /// <summary>Moves one story; the heights of it and the story above follow.</summary>
        public int SetElevation(string Name, double Elevation)
        {
            var t = s.D.St.Get(Name);
            if (t == null) return 1;
            t.Z = Elevation;
            for (int i = 0; i < s.D.St.Count; i++) s.D.St[i].H = s.D.St[i].Z - (i == 0 ? s.D.BaseZ : s.D.St[i - 1].Z);
            return 0;
        }
    }

    public class cDiaphragm
    {
        readonly cSapModel s;
        internal cDiaphragm(cSapModel s) { this.s = s; }
        public int SetDiaphragm(string Name, bool SemiRigid) => U.Put(s.D.Dia.Get(Name) ?? s.D.Dia.Put(new Obj { Name = Name }), "SemiRigid", SemiRigid);
        public int GetNameList(ref int NumberNames, ref string[] MyName) => U.List(s.D.Dia.Select(d => d.Name), ref NumberNames, ref MyName);
    }

    /// <summary>No call defines a grid system, so there are none: the list is empty and a name gives 1.</summary>
    public class cGridSys
    {
        internal cGridSys(cSapModel s) { }
        public int GetNameList(ref int NumberNames, ref string[] MyName) => U.List(new string[0], ref NumberNames, ref MyName);
        public int GetGridSysType(string Name, ref string GridSysType) => 1;
        public int GetGridSysCartesian(string Name, ref double Xo, ref double Yo, ref double RZ, ref bool StoryRangeIsDefault, ref string TopStory, ref string BottomStory,
            ref double BubbleSize, ref int GridColor, ref int NumXLines, ref string[] GridLineIDX, ref double[] OrdinateX, ref bool[] VisibleX, ref string[] BubbleLocX,
            ref int NumYLines, ref string[] GridLineIDY, ref double[] OrdinateY, ref bool[] VisibleY, ref string[] BubbleLocY,
            ref int NumGenLines, ref string[] GridLineIDGen, ref double[] GenOrdX1, ref double[] GenOrdY1, ref double[] GenOrdX2, ref double[] GenOrdY2, ref bool[] VisibleGen, ref string[] BubbleLocGen) => 1;
    }

    /// <summary>No call defines a function, so there are none: the list is empty and a name gives 1.</summary>
    public class cFunction
    {
        internal cFunction(cSapModel s) { }
        public int GetNameList(ref int NumberNames, ref string[] MyName, int FuncType = 0) => U.List(new string[0], ref NumberNames, ref MyName);
        public int GetTypeOAPI(string Name, ref int FuncType, ref int AddType) => 1;
        public int GetValues(string Name, ref int NumberItems, ref double[] MyTime, ref double[] Value) => 1;
    }

    /// <summary>Shared handling of the loads kept in the model.</summary>
    internal static class Loads
    {
        internal static List<Ld> Of<T>(cSapModel s, Tab<T> t, string kind, string name, eItemType it) where T : Obj
        {
            var names = U.Items(t, name, it).Select(o => o.Name).ToList();
            if (names.Count == 0 && it == eItemType.Objects) return null;
            return s.D.Loads.Where(l => l.K == kind && names.Contains(l.O)).ToList();
        }
        /// <summary>Keeps a load of an object: Replace drops the object's loads of the pattern first; add
        /// sums it into an existing load of the pattern instead of listing it again.</summary>
        internal static void Set(cSapModel s, string kind, string obj, string pat, bool replace, Ld l, bool add)
        {
            if (replace) s.D.Loads.RemoveAll(x => x.K == kind && x.O == obj && x.Pat == pat);
            var old = add ? s.D.Loads.FirstOrDefault(x => x.K == kind && x.O == obj && x.Pat == pat) : null;
            if (old != null) { for (int i = 0; i < l.V.Length; i++) old.V[i] += l.V[i]; return; }
            l.K = kind; l.O = obj; l.Pat = pat;
            s.D.Loads.Add(l);
        }
        internal static int Delete<T>(cSapModel s, Tab<T> t, string kind, string name, string pat, eItemType it) where T : Obj
        {
            var names = U.Items(t, name, it).Select(o => o.Name).ToList();
            if (names.Count == 0 && it == eItemType.Objects) return 1;
            s.D.Loads.RemoveAll(l => l.K == kind && names.Contains(l.O) && string.Equals(l.Pat, pat, StringComparison.OrdinalIgnoreCase));
            return 0;
        }
    }

    /// <summary>Pier labels: names only.</summary>
    public class cPierLabel
    {
        readonly cSapModel s;
        internal cPierLabel(cSapModel s) { this.s = s; }
        public int SetPier(string Name) { if (string.IsNullOrEmpty(Name)) return 1; s.D.Piers.Put(new Obj { Name = Name }); return 0; }
        public int GetNameList(ref int NumberNames, ref string[] MyName) => U.List(s.D.Piers.Select(p => p.Name), ref NumberNames, ref MyName);
    }

    /// <summary>Spandrel labels: names and whether each spans several stories.</summary>
    public class cSpandrelLabel
    {
        readonly cSapModel s;
        internal cSpandrelLabel(cSapModel s) { this.s = s; }
        public int SetSpandrel(string Name, bool IsMultiStory)
        {
            if (string.IsNullOrEmpty(Name)) return 1;
            var o = s.D.Spandrels.Put(new Obj { Name = Name });
            o.X["MultiStory"] = new object[] { IsMultiStory };
            return 0;
        }
        public int GetNameList(ref int NumberNames, ref string[] MyName, ref bool[] IsMultiStory)
        {
            IsMultiStory = s.D.Spandrels.Select(o => (bool)o.X["MultiStory"][0]).ToArray();
            return U.List(s.D.Spandrels.Select(o => o.Name), ref NumberNames, ref MyName);
        }
    }
}
