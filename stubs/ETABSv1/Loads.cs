// Stands in for the ETABS API's load definitions: load patterns (cLoadPatterns), load cases
// (cLoadCases with the static linear, static nonlinear, staged and response spectrum case
// objects) and load combinations (cCombo). Case settings are kept as given and read back.
using System;
using System.Collections.Generic;
using System.Linq;

namespace ETABSv1
{
    public class cLoadPatterns
    {
        readonly cSapModel s;
        internal cLoadPatterns(cSapModel s) { this.s = s; }
        Tab<Pat> T => s.D.LP;
        /// <summary>With AddAnalysisCase, a linear static case of the same name applies the pattern with factor 1.</summary>
        public int Add(string Name, eLoadPatternType MyType, double SelfWTMultiplier = 0, bool AddAnalysisCase = true)
        {
            if (string.IsNullOrEmpty(Name) || T.Contains(Name)) return 1;
            T.Add(new Pat { Name = Name, T = MyType, SW = SelfWTMultiplier });
            if (AddAnalysisCase && !s.D.LC.Contains(Name))
                s.D.LC.Add(new Case { Name = Name, T = eLoadCaseType.LinearStatic, LT = { "Load" }, LN = { Name }, SF = { 1 } });
            return 0;
        }
        public int GetNameList(ref int NumberNames, ref string[] MyName) => U.List(T.Select(p => p.Name), ref NumberNames, ref MyName);
        public int GetLoadType(string Name, ref eLoadPatternType MyType) { var p = T.Get(Name); if (p == null) return 1; MyType = p.T; return 0; }
        public int GetSelfWTMultiplier(string Name, ref double SelfWTMultiplier) { var p = T.Get(Name); if (p == null) return 1; SelfWTMultiplier = p.SW; return 0; }
        public int SetSelfWTMultiplier(string Name, double SelfWTMultiplier) { var p = T.Get(Name); if (p == null) return 1; p.SW = SelfWTMultiplier; return 0; }
    }

    public class cLoadCases
    {
        readonly cSapModel s;
        internal cLoadCases(cSapModel s)
        {
            this.s = s;
            StaticLinear = new cCaseStaticLinear(s); StaticNonlinear = new cCaseStaticNonlinear(s); StaticNonlinearStaged = new cCaseStaticNonlinearStaged(s); ResponseSpectrum = new cCaseResponseSpectrum(s); HyperStatic = new cCaseHyperStatic(s);
        }
        public cCaseStaticLinear StaticLinear { get; }
        public cCaseStaticNonlinear StaticNonlinear { get; }
        public cCaseStaticNonlinearStaged StaticNonlinearStaged { get; }
        public cCaseResponseSpectrum ResponseSpectrum { get; }
        public cCaseHyperStatic HyperStatic { get; }
        public int GetNameList(ref int NumberNames, ref string[] MyName, eLoadCaseType CaseType = 0) => U.List(s.D.LC.Where(c => CaseType == 0 || c.T == CaseType).Select(c => c.Name), ref NumberNames, ref MyName);
        public int GetTypeOAPI(string Name, ref eLoadCaseType CaseType, ref int SubType) { var c = s.D.LC.Get(Name); if (c == null) return 1; CaseType = c.T; SubType = c.Sub; return 0; }
    }

    /// <summary>What the case objects share: making a case, its loads and its kept settings.</summary>
    public abstract class cCaseBase
    {
        internal readonly cSapModel s;
        internal readonly eLoadCaseType Type;
        internal cCaseBase(cSapModel s, eLoadCaseType t) { this.s = s; Type = t; }
        internal Case C(string name) { var c = s.D.LC.Get(name); return c != null && c.T == Type ? c : null; }
        /// <summary>Makes the case anew: an existing case of that name is reset.</summary>
        public int SetCase(string Name) { if (string.IsNullOrEmpty(Name)) return 1; s.D.LC.Put(new Case { Name = Name, T = Type, Sub = Type == eLoadCaseType.NonlinearStatic ? 1 : 0 }); return 0; }
        internal int Put(string name, string key, params object[] v) => U.Put(C(name), key, v);
        internal int Loads(string Name, int NumberLoads, string[] LoadType, string[] LoadName, double[] SF)
        {
            var c = C(Name);
            if (c == null || LoadName.Take(NumberLoads).Any(n => s.D.LP.Get(n) == null && s.D.LC.Get(n) == null)) return 1;
            c.LT = LoadType.Take(NumberLoads).ToList(); c.LN = LoadName.Take(NumberLoads).ToList(); c.SF = SF.Take(NumberLoads).ToList();
            return 0;
        }
        public int GetLoads(string Name, ref int NumberLoads, ref string[] LoadType, ref string[] LoadName, ref double[] SF)
        {
            var c = C(Name);
            if (c == null) return 1;
            NumberLoads = c.LN.Count; LoadType = c.LT.ToArray(); LoadName = c.LN.ToArray(); SF = c.SF.ToArray();
            return 0;
        }
    }

    public class cCaseStaticLinear : cCaseBase
    {
        internal cCaseStaticLinear(cSapModel s) : base(s, eLoadCaseType.LinearStatic) { }
        public int SetLoads(string Name, int NumberLoads, ref string[] LoadType, ref string[] LoadName, ref double[] SF) => Loads(Name, NumberLoads, LoadType, LoadName, SF);
        /// <summary>The initial case's loads are carried into this case's results.</summary>
        public int SetInitialCase(string Name, string InitialCase) => (InitialCase ?? "") != "" && s.D.LC.Get(InitialCase) == null ? 1 : Put(Name, "Initial", InitialCase ?? "");
    }

    /// <summary>Hyperstatic cases: the base case whose reactions they take.</summary>
    public class cCaseHyperStatic : cCaseBase
    {
        internal cCaseHyperStatic(cSapModel s) : base(s, eLoadCaseType.HyperStatic) { }
        public int SetBaseCase(string Name, string BaseCase) => s.D.LC.Get(BaseCase) == null ? 1 : Put(Name, "Base", BaseCase);
    }

    /// <summary>Settings of nonlinear static cases; a getter of a setting never set gives zeros.</summary>
    public class cCaseStaticNonlinear : cCaseBase
    {
        internal cCaseStaticNonlinear(cSapModel s) : this(s, eLoadCaseType.NonlinearStatic) { }
        internal cCaseStaticNonlinear(cSapModel s, eLoadCaseType t) : base(s, t) { }
        public int SetLoads(string Name, int NumberLoads, ref string[] LoadType, ref string[] LoadName, ref double[] SF) => Loads(Name, NumberLoads, LoadType, LoadName, SF);
        public int SetGeometricNonlinearity(string Name, int NLGeomType) => Put(Name, "Geom", NLGeomType);
        public int GetGeometricNonlinearity(string Name, ref int NLGeomType) { var c = C(Name); if (c == null) return 1; NLGeomType = c.V("Geom", 0, 0); return 0; }
        public int SetHingeUnloading(string Name, int UnloadType) => Put(Name, "Unloading", UnloadType);
        public int GetHingeUnloading(string Name, ref int UnloadType) { var c = C(Name); if (c == null) return 1; UnloadType = c.V("Unloading", 0, 0); return 0; }
        /// <summary>The initial case's loads are carried into this case's results.</summary>
        public int SetInitialCase(string Name, string InitialCase) => (InitialCase ?? "") != "" && s.D.LC.Get(InitialCase) == null ? 1 : Put(Name, "Initial", InitialCase ?? "");
        public int GetInitialCase(string Name, ref string InitialCase) { var c = C(Name); if (c == null) return 1; InitialCase = c.V("Initial", 0, ""); return 0; }
        public int SetMassSource(string Name, string Source) => Put(Name, "MassSource", Source);
        public int SetSolControlParameters(string Name, int MaxTotalSteps, int MaxFailedSubSteps, int MaxIterCS, int MaxIterNR, double TolConvD, bool UseEventStepping, double TolEventD,
            int MaxLineSearchPerIter, double TolLineSearch, double LineSearchStepFact) =>
            Put(Name, "SolControl", MaxTotalSteps, MaxFailedSubSteps, MaxIterCS, MaxIterNR, TolConvD, UseEventStepping, TolEventD, MaxLineSearchPerIter, TolLineSearch, LineSearchStepFact);
        public int SetTargetForceParameters(string Name, double TolConvF, int MaxIter, double AccelFact, bool NoStop) => Put(Name, "TargetForce", TolConvF, MaxIter, AccelFact, NoStop);
        public int SetLoadApplication(string Name, int LoadControl, int DispType, double Displ, int Monitor, int DOF, string PointName, string GDispl) =>
            Put(Name, "LoadApplication", LoadControl, DispType, Displ, Monitor, DOF, PointName, GDispl);
        public int GetLoadApplication(string Name, ref int LoadControl, ref int DispType, ref double Displ, ref int Monitor, ref int DOF, ref string PointName, ref string GDispl)
        {
            var c = C(Name);
            if (c == null) return 1;
            LoadControl = c.V("LoadApplication", 0, 1); DispType = c.V("LoadApplication", 1, 0); Displ = c.V("LoadApplication", 2, 0.0); Monitor = c.V("LoadApplication", 3, 0);
            DOF = c.V("LoadApplication", 4, 0); PointName = c.V("LoadApplication", 5, ""); GDispl = c.V("LoadApplication", 6, "");
            return 0;
        }
        public int SetResultsSaved(string Name, bool SaveMultipleSteps, int MinSavedStates = 10, int MaxSavedStates = 100, bool PositiveOnly = true) =>
            Put(Name, "ResultsSaved", SaveMultipleSteps, MinSavedStates, MaxSavedStates, PositiveOnly);
        public int GetSolControlParameters(string Name, ref int MaxTotalSteps, ref int MaxFailedSubSteps, ref int MaxIterCS, ref int MaxIterNR, ref double TolConvD, ref bool UseEventStepping,
            ref double TolEventD, ref int MaxLineSearchPerIter, ref double TolLineSearch, ref double LineSearchStepFact)
        {
            var c = C(Name);
            if (c == null) return 1;
            const string k = "SolControl";
            MaxTotalSteps = c.V(k, 0, 0); MaxFailedSubSteps = c.V(k, 1, 0); MaxIterCS = c.V(k, 2, 0); MaxIterNR = c.V(k, 3, 0); TolConvD = c.V(k, 4, 0.0); UseEventStepping = c.V(k, 5, false);
            TolEventD = c.V(k, 6, 0.0); MaxLineSearchPerIter = c.V(k, 7, 0); TolLineSearch = c.V(k, 8, 0.0); LineSearchStepFact = c.V(k, 9, 0.0);
            return 0;
        }
        public int GetTargetForceParameters(string Name, ref double TolConvF, ref int MaxIter, ref double AccelFact, ref bool NoStop)
        {
            var c = C(Name);
            if (c == null) return 1;
            TolConvF = c.V("TargetForce", 0, 0.0); MaxIter = c.V("TargetForce", 1, 0); AccelFact = c.V("TargetForce", 2, 0.0); NoStop = c.V("TargetForce", 3, false);
            return 0;
        }
    }

    public class cCaseStaticNonlinearStaged : cCaseStaticNonlinear
    {
        internal cCaseStaticNonlinearStaged(cSapModel s) : base(s, eLoadCaseType.NonlinearStatic) { }
        public new int SetCase(string Name) { int r = base.SetCase(Name); if (r == 0) base.C(Name).Sub = 2; return r; }
        internal new Case C(string name) { var c = base.C(name); return c != null && c.Sub == 2 ? c : null; }
        public int SetMaterialNonlinearity(string Name, bool TimeDepMatProp) => Put(Name, "MaterialNonlinearity", TimeDepMatProp);
        public int SetResultsSaved(string Name, int StagedSaveOption, int StagedMinSteps, int StagedMinStepsTD) => Put(Name, "ResultsSaved", StagedSaveOption, StagedMinSteps, StagedMinStepsTD);
        public int SetStageDefinitions_2(string Name, int NumberStages, ref double[] Duration, ref bool[] Output, ref string[] OutputName, ref string[] Comment) =>
            Put(Name, "Stages", Duration.Take(NumberStages).ToArray(), Output.Take(NumberStages).ToArray(), OutputName.Take(NumberStages).ToArray(), Comment.Take(NumberStages).ToArray());
        /// <summary>Operations whose MyName is a load pattern add that pattern, times SF, to the case's loads.</summary>
        public int SetStageData_2(string Name, int Stage, int NumberOperations, ref int[] Operation, ref string[] ObjectType, ref string[] ObjectName, ref double[] Age,
            ref string[] MyType, ref string[] MyName, ref double[] SF)
        {
            var c = C(Name);
            if (c == null || Stage < 1 || Stage > ((double[])c.V("Stages", 0, new double[0])).Length) return 1;
            Put(Name, "Stage" + Stage, Operation.Clone(), ObjectType.Clone(), ObjectName.Clone(), Age.Clone(), MyType.Clone(), MyName.Clone(), SF.Clone());
            for (int i = 0; i < NumberOperations; i++)
                if (s.D.LP.Get(MyName[i]) != null) { c.LT.Add("Load"); c.LN.Add(s.D.LP.Get(MyName[i]).Name); c.SF.Add(SF[i]); }
            return 0;
        }
    }

    /// <summary>Response spectrum cases: settings are kept as given; getters of one never set give zeros.</summary>
    public class cCaseResponseSpectrum : cCaseBase
    {
        internal cCaseResponseSpectrum(cSapModel s) : base(s, eLoadCaseType.ResponseSpectrum) { }
        /// <summary>LoadName holds the directions (U1, U2, U3, R1 …), Func the spectrum functions.</summary>
        public int SetLoads(string Name, int NumberLoads, ref string[] LoadName, ref string[] Func, ref double[] SF, ref string[] CSys, ref double[] Ang)
        {
            var c = C(Name);
            if (c == null || LoadName.Length < NumberLoads || Func.Length < NumberLoads || SF.Length < NumberLoads) return 1;
            // CSys and Ang are dropped in this stub, unlike ETABS, which keeps a coordinate system
            // and an angle with each response spectrum load. GetLoads then gives "Global" and a
            // zero angle for every load.
            c.LN = LoadName.Take(NumberLoads).ToList(); c.LT = Func.Take(NumberLoads).ToList(); c.SF = SF.Take(NumberLoads).ToList();
            return 0;
        }
        public int SetModalCase(string Name, string ModalCase) => s.D.LC.Get(ModalCase) == null ? 1 : Put(Name, "Modal", ModalCase);
        public int SetModalComb(string Name, int MyType, double F1, double F2, double Td) => Put(Name, "ModalComb", MyType, F1, F2, Td);
        public int SetDirComb(string Name, int MyType, double SF) => Put(Name, "DirComb", MyType, SF);
        public int SetDampConstant(string Name, double Damp) => Put(Name, "Damp", Damp);
        public int SetEccentricity(string Name, double Eccen) => Put(Name, "Eccentricity", Eccen);
        public int GetLoads(string Name, ref int NumberLoads, ref string[] LoadName, ref string[] Func, ref double[] SF, ref string[] CSys, ref double[] Ang)
        {
            var c = C(Name);
            if (c == null) return 1;
            LoadName = c.LN.ToArray(); NumberLoads = LoadName.Length; Func = c.LT.ToArray(); SF = c.SF.ToArray(); CSys = Enumerable.Repeat("Global", NumberLoads).ToArray(); Ang = new double[NumberLoads];
            return 0;
        }
        public int GetModalCase(string Name, ref string ModalCase) { var c = C(Name); if (c == null) return 1; ModalCase = c.V("Modal", 0, ""); return 0; }
        public int GetModalComb(string Name, ref int MyType, ref double F1, ref double F2, ref double Td)
        {
            var c = C(Name);
            if (c == null) return 1;
            MyType = c.V("ModalComb", 0, 0); F1 = c.V("ModalComb", 1, 0.0); F2 = c.V("ModalComb", 2, 0.0); Td = c.V("ModalComb", 3, 0.0);
            return 0;
        }
        public int GetDirComb(string Name, ref int MyType, ref double SF) { var c = C(Name); if (c == null) return 1; MyType = c.V("DirComb", 0, 0); SF = c.V("DirComb", 1, 0.0); return 0; }
        public int GetDampConstant(string Name, ref double Damp) { var c = C(Name); if (c == null) return 1; Damp = c.V("Damp", 0, 0.0); return 0; }
        public int GetEccentricity(string Name, ref double Eccen) { var c = C(Name); if (c == null) return 1; Eccen = c.V("Eccentricity", 0, 0.0); return 0; }
    }

    public class cCombo
    {
        readonly cSapModel s;
        internal cCombo(cSapModel s) { this.s = s; }
        public int Add(string Name, int ComboType) { if (string.IsNullOrEmpty(Name) || s.D.RC.Contains(Name)) return 1; s.D.RC.Add(new Combo { Name = Name, T = ComboType }); return 0; }
        public int GetNameList(ref int NumberNames, ref string[] MyName) => U.List(s.D.RC.Select(c => c.Name), ref NumberNames, ref MyName);
        public int GetTypeOAPI(string Name, ref int ComboType) { var c = s.D.RC.Get(Name); if (c == null) return 1; ComboType = c.T; return 0; }
        /// <summary>Adds the case or combination to the combination, or sets its factor when already there.</summary>
        public int SetCaseList(string Name, ref eCNameType CNameType, string CName, double SF)
        {
            var c = s.D.RC.Get(Name);
            bool known = CNameType == eCNameType.LoadCombo ? s.D.RC.Get(CName) != null : s.D.LC.Get(CName) != null;
            if (c == null || !known || string.Equals(CName, Name, StringComparison.OrdinalIgnoreCase)) return 1;
            int i = c.CN.FindIndex(n => string.Equals(n, CName, StringComparison.OrdinalIgnoreCase));
            if (i < 0) { c.CT.Add(CNameType); c.CN.Add(CName); c.SF.Add(SF); } else { c.CT[i] = CNameType; c.SF[i] = SF; }
            return 0;
        }
        public int GetCaseList(string Name, ref int NumberItems, ref eCNameType[] CNameType, ref string[] CName, ref double[] SF)
        {
            var c = s.D.RC.Get(Name);
            if (c == null) return 1;
            NumberItems = c.CN.Count; CNameType = c.CT.ToArray(); CName = c.CN.ToArray(); SF = c.SF.ToArray();
            return 0;
        }
    }
}
