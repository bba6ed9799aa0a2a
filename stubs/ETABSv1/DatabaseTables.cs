// Stands in for the ETABS API's database tables (cDatabaseTables). Tables set for editing are
// staged, and ApplyEditedTables keeps them in the model, where the editing and display getters
// return them. The result tables the plug-in reads are built from the model when displayed (see
// Display); their keys and field names are ETABS's documented ones. Fields and Edit list the
// tables' fields, used for tables the model does not hold yet.
using System;
using System.Collections.Generic;
using System.Linq;

namespace ETABSv1
{
    public class cDatabaseTables
    {
        readonly cSapModel s;
        internal cDatabaseTables(cSapModel s) { this.s = s; }
        Db D => s.D;
        string[] pats = new string[0], cases = new string[0], combos = new string[0];

        /// <summary>Fields of the result tables that Display builds.</summary>
        static readonly Dictionary<string, string[]> Fields = new Dictionary<string, string[]>(StringComparer.OrdinalIgnoreCase)
        {
            ["Story Forces"] = new[] { "Story", "OutputCase", "CaseType", "StepType", "Location", "P", "VX", "VY", "T", "MX", "MY" },
            ["Mass Summary by Story"] = new[] { "Story", "UX", "UY", "UZ" },
            ["Mass Summary by Diaphragm"] = new[] { "Story", "Diaphragm", "MassX", "MassY", "MMI", "XCM", "YCM" },
            ["Base Reactions"] = new[] { "OutputCase", "CaseType", "StepType", "FX", "FY", "FZ", "MX", "MY", "MZ", "X", "Y", "Z" },
            ["Joint Reactions"] = new[] { "Story", "Label", "UniqueName", "OutputCase", "CaseType", "StepType", "FX", "FY", "FZ", "MX", "MY", "MZ" },
        };

        const string H0 = "Name,HingeName,DOF,Symmetric,PointID,Force,Disp,ForceSF,DispSF,UseYieldForce,UseYieldDisp,HysType,GUID,Notes";
        const string H1 = "Name,DOF,Symmetric,PointID,Force,Disp,FDType,UseYieldForce,UseYieldDisp,PosForceSF,PosDispSF,NegForceSF,NegDispSF,PosMomentSF,NegMomentSF,PosRotSF,NegRotSF,BeyondE,LengthType,RelLength,AbsLength,IOPos,LSPos,CPPos,IONeg,LSNeg,CPNeg,HysType,Alpha1,Alpha2,Beta1,Beta2,Eta,FyPos,FyNeg,DyPos,DyNeg,IsDefault,IsAuto,AcceptType,ShowAccept,StrengthLoss,DegradType,ForceUnits,LengthUnits,Color,GUID,Notes,Units";
        /// <summary>
        /// The fields the plug-in uses of each documented table it edits (the auto-seismic tables also
        /// take the plug-in's own keys, such as LPNAME and DIR), for a table the model does not hold yet. The names are those of the plug-in's StringTable and must stay equal to them.
        /// </summary>
        static readonly Dictionary<string, string> Edit = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            ["Frame Section Property Definitions - Concrete Rectangular"] = "t3,t2,Name,Material,Shape,Color,AMod,A2Mod,A3Mod,JMod,I2Mod,I3Mod,MMod,WMod,AutoRigid,GUID,Notes",
            ["Frame Section Property Definitions - Concrete Circle"] = "t3,Name,Material,Shape,Color,AMod,A2Mod,A3Mod,JMod,I2Mod,I3Mod,MMod,WMod,AutoRigid,GUID,Notes",
            ["Frame Section Property Definitions - Concrete Tee"] = "Name,Material,Shape,Color,AMod,A2Mod,A3Mod,JMod,I2Mod,I3Mod,MMod,WMod,AutoRigid,GUID,Notes",
            ["Load Case Definitions - Modal - Eigen"] = "Name,MassSource,InitialCond,InitialCase,LoadType,LoadName,TargetPar,StaticCorr,MaxModes,MinModes,EigenShift,EigenCutoff,EigenTol,AutoShift,ExcludeGroup",
            ["Frame Hinge Property Definitions - User Defined - Force Controlled - P"] = H0,
            ["Frame Hinge Property Definitions - User Defined - Force Controlled - V2"] = H0,
            ["Frame Hinge Property Definitions - User Defined - Force Controlled - V3"] = H0,
            ["Frame Hinge Property Definitions - User Defined - Force Controlled - T"] = H0,
            ["Frame Hinge Property Definitions - User Defined - Force Controlled - M2"] = H0,
            ["Frame Hinge Property Definitions - User Defined - Force Controlled - M3"] = H0,
            ["Frame Hinge Property Definitions - User Defined - Deformation Controlled - P"] = H1,
            ["Frame Hinge Property Definitions - User Defined - Deformation Controlled - V2"] = H1,
            ["Frame Hinge Property Definitions - User Defined - Deformation Controlled - V3"] = H1,
            ["Frame Hinge Property Definitions - User Defined - Deformation Controlled - T"] = H1,
            ["Frame Hinge Property Definitions - User Defined - Deformation Controlled - M2"] = H1,
            ["Frame Hinge Property Definitions - User Defined - Deformation Controlled - M3"] = H1,
            ["Frame Section Property Definitions - Steel Tube"] = "Name,Material,Shape,t3,t2,tf,tw,CornerRadius",
            ["P-Delta Options"] = "Method,LoadPattern,ScaleFactor,Tolerance",
            ["Spring Property Definitions - Point Springs"] = "Name,SpringOption,UX,UY,UZ,RX,RY,RZ,Link,Direction,Angle,Color,Notes",
            ["Mass Source Definition"] = "PatName,Mult,IsDefault,ConsiderLateralInertialMass,ConsiderVerticalInertialMass,InertialMassLocation,SelfMassIncluded,MassSourceIncluded,LoadPatternsIncluded,CenterMassX,CenterMassY",
            ["Shell Uniform Load Sets"] = "LoadPattern,LoadValue,Name",
            ["Area Load Assignments - Uniform Load Sets"] = "UniqueName,LoadSet",
            ["Load Case Definitions - Modal - Ritz"] = "Name,MassSource,InitialCond,InitialCase,LoadType,LoadName,MaxCycles,TargetPar,MaxModes,MinModes,ExcludeGroup",
            ["Frame Hinge Property Definitions - Fiber - General"] = "Name,DOF,Behavior",
            ["Frame Assignments - Hinges"] = "UniqueName,HingeProp,DistType,RelDist,AbsDist",
            ["Frame Hinge Property Definitions - Fiber - Definitions"] = "Name,FiberDefinition,LengthType,RelLength,AbsLength",
            ["Frame Hinge Property Definitions - Fiber - Fiber Data"] = "Name,FiberNum,Area,Coord3,Coord2,Material",
            ["Frame Assignments - Point Bracing"] = "UniqueName,Location,DistType,Relative,Absolute",
            ["Frame Assignments - End Length Offsets"] = "UniqueName,OffsetOption,RigidFactor",
            ["Frame Assignments - Frame Auto Mesh Options"] = "UniqueName,AutoMesh,AtIntJoints,AtIntersections,MinNumber,NumSegments,MaxLength,SegLength",
            ["Frame Assignments - Uniform Bracing"] = "UniqueName,Location,DistType,RelDistStart,RelDistEnd,AbsDistStart,AbsDistEnd",
            ["Automatic Mesh Settings for Floors"] = "MeshOption,Localized,MergeJoints,MaxMeshSize",
            ["Automatic Mesh Settings for Walls"] = "MaxMeshSize",
            ["Grid Definitions - General"] = "Name,Type,Ux,Uy,Rz,StoryRange,TopStory,BotStory",
            ["Grid Definitions - Grid Lines"] = "Name,LineType,ID,Ordinate,X1,Y1,X2,Y2",
            ["Load Pattern Definitions - Auto Seismic - User Coefficient"] = "Name,IsAuto,OverStory,OverDiaph,OverEcc,XDir,XDirPlusE,XDirMinusE,YDir,YDirPlusE,YDirMinusE,EccRatio,TopStory,BotStory,C,K,Reference",
            ["Load Pattern Definitions - Auto Seismic - User Loads"] = "Name,IsAuto,XDir,Reference,XDirPlusE,XDirMinusE,YDir,YDirPlusE,YDirMinusE,EccRatio,TopStory,BotStory,OverStory,Item,Story,Diaphragm,FX,FY,MZ,X,Y,NumLoadSets,Reversible",
            ["Load Pattern Definitions - Auto Seismic - UBC97"] = "ISAUTO,ZONE_FACTOR,Name,IsAuto,XDir,Reference,XDirPlusE,XDirMinusE,YDir,YDirPlusE,YDirMinusE,EccRatio,TopStory,BotStory,OverStory,CA,CT,CV,DIR,ECC,I,LPNAME,MANUAL_NA,MANUAL_NV,NFACTOR,PERIOD_TYPE,RWX,SDIST,SEISMC_COEFF,SOIL,SRCTYPE,STORY_BOT,STORY_TOP,USER_PERIOD,XNEGDIR,XPOSDIR,YDIR,YNEGDIR,YPOSDIR,Z",
            ["Load Pattern Definitions - Auto Seismic - NZS 1170 2004"] = "PeriodType,UserT,SiteClass,DuctFactor,STORY_TOP,STORY_BOT,ISAUTO,USER_PERIOD,Name,IsAuto,XDir,Reference,XDirPlusE,XDirMinusE,YDir,YDirPlusE,YDirMinusE,EccRatio,TopStory,BotStory,OverStory,DIR,DUCT_FACTOR,ECC,LPNAME,NF_DISTANCE,PERIOD_TYPE,Rmu,SITE_CLASS,Sp,XNEGDIR,XPOSDIR,YDIR,YNEGDIR,YPOSDIR,Z",
            ["Load Pattern Definitions - Auto Seismic - AS 1170 2007"] = "ISAUTO,Name,IsAuto,XDir,Reference,XDirPlusE,XDirMinusE,YDir,YDirPlusE,YDirMinusE,EccRatio,TopStory,BotStory,OverStory,DIR,DUCT_FACTOR,ECC,KP,KT,LPNAME,PERIOD_TYPE,SITE_CLASS,SP,STORY_BOT,STORY_TOP,USER_PERIOD,XNEGDIR,XPOSDIR,YDIR,YNEGDIR,YPOSDIR,Z",
            ["Load Pattern Definitions - Auto Seismic - ASCE 7-16"] = "PeriodType,CtType,UserT,R,Omega,Cd,I,Ss,S1,TL,SiteClass,Name,IsAuto,XDir,Reference,XDirPlusE,XDirMinusE,YDir,YDirPlusE,YDirMinusE,EccRatio,TopStory,BotStory,OverStory",
            ["Load Pattern Definitions - Auto Wind - ASCE 7-16"] = "Name,IsAuto,ExposeFrom,TopStory,BotStory,IncludeParapet,UserCp,WindwardCp,LeewardCp,ASCECase,e1,e2,WindSpeed,ExposureType,Ke,Kzt,GustFactor,Kd,SolidGrossRatio,DirAngle,XDir,Reference,XDirPlusE,XDirMinusE,YDir,YDirPlusE,YDirMinusE,EccRatio,OverStory",
            ["Load Pattern Definitions - Auto Wind - User Loads"] = "Story,Diaphragm,LoadSet,Name,IsAuto,XDir,Reference,XDirPlusE,XDirMinusE,YDir,YDirPlusE,YDirMinusE,EccRatio,TopStory,BotStory,OverStory,Item,FX,FY,MZ,X,Y,NumLoadSets,Reversible",
            ["Concrete Frame Design Load Combination Data"] = "Combo,Deflection",
            ["Material Properties - Time Dependent - Options"] = "Material",
            ["Material Properties - Time Dependent - Concrete"] = "Material",
            ["Frame Section Property Definitions - Auto Select List"] = "StartSect,SectName,DesignType,Name",
            ["Area Assignments - Wall Auto Mesh Options"] = "UniqueName,MeshOption,NumVerDiv,NumHorDiv,AddRestraints",
            ["Wall Property Definitions - Auto Select List"] = "Name,StartSect,SectName",
            ["Area Assignments - Edge Releases"] = "UniqueName,Edge,InPlaneShear,InPlaneDirect,OutPlaneShear,Bending,Twisting,InPlaneShearSpring,InPlaneDirectSpring,OutPlaneShearSpring,BendingSpring,TwistingSpring",
            ["Frame Section Property Definitions - Filled Steel Pipe"] = "Name,SteelMat,Shape,t3,tw,FillMat",
            ["Frame Section Property Definitions - Filled Steel Tube"] = "Name,SteelMat,Shape,t3,t2,tw,tf,CornerRadius,FillMat",
            ["Shell Property Definitions - Wall"] = "LoadDistribution,Name",
            ["Shell Property Definitions - Deck"] = "SlabMaterial,DeckMaterial,Name",
            ["Reference Planes"] = "Name,Elevation,Visible",
            ["Functions - Response Spectrum - Eurocode 8 2004"] = "Name,Country,SpectrumType,GroundType,DampRatio",
            ["Functions - Response Spectrum - NZS 1170 2004"] = "SiteClass,DampRatio",
            ["Functions - Response Spectrum - User Defined"] = "DampRatio",
        };

        string[] FieldsOf(string key) => D.T.TryGetValue(key ?? "", out Tbl t) ? t.F : Fields.TryGetValue(key ?? "", out string[] f) ? f : Edit.TryGetValue(key ?? "", out string e) ? e.Split(',') : null;

        /// <summary>Units of a result field in the present units (force, moment, mass), "" for text fields.</summary>
        string UnitOf(string field)
        {
            string[] u = D.Present.ToString().Split('_');
            string F = u[0] == "Ton" ? "tonf" : u[0], L = u[1];
            return new[] { "P", "VX", "VY", "FX", "FY", "FZ" }.Contains(field) ? F : new[] { "T", "MX", "MY", "MZ" }.Contains(field) ? F + "-" + L
                : new[] { "UX", "UY", "UZ", "MassX", "MassY" }.Contains(field) ? F + "-s²/" + L : field == "MMI" ? F + "-" + L + "-s²" : new[] { "XCM", "YCM", "X", "Y", "Z" }.Contains(field) ? L : "";
        }

        /// <summary>The tables the model holds, then the result and edit tables it can give (import type 0 for results).</summary>
        public int GetAvailableTables(ref int NumberTables, ref string[] TableKey, ref string[] TableName, ref int[] ImportType)
        {
            var keys = D.T.Keys.Concat(Fields.Keys).Concat(Edit.Keys).Distinct(StringComparer.OrdinalIgnoreCase).ToArray();
            NumberTables = keys.Length; TableKey = keys; TableName = (string[])keys.Clone();
            ImportType = keys.Select(k => Fields.ContainsKey(k) && !D.T.ContainsKey(k) ? 0 : 1).ToArray();
            return 0;
        }
        public int GetAllFieldsInTable(string TableKey, ref int TableVersion, ref int NumberFields, ref string[] FieldKey, ref string[] FieldName, ref string[] Description,
            ref string[] UnitsString, ref bool[] IsImportable)
        {
            var f = FieldsOf(TableKey);
            if (f == null) return 1;
            TableVersion = D.T.TryGetValue(TableKey, out Tbl t) ? t.Ver : 1; NumberFields = f.Length; FieldKey = (string[])f.Clone(); FieldName = (string[])f.Clone();
            Description = f.Select(x => "").ToArray(); UnitsString = f.Select(UnitOf).ToArray(); IsImportable = f.Select(x => D.T.ContainsKey(TableKey)).ToArray();
            return 0;
        }

        static int Out(Tbl t, ref int TableVersion, ref string[] FieldsKeysIncluded, ref int NumberRecords, ref string[] TableData)
        {
            TableVersion = t.Ver; FieldsKeysIncluded = (string[])t.F.Clone(); NumberRecords = t.R.Count; TableData = t.R.SelectMany(r => r).ToArray();
            return 0;
        }
        /// <summary>The table as last applied; a table the model does not hold gives 1. GroupName is not used.</summary>
        public int GetTableForEditingArray(string TableKey, string GroupName, ref int TableVersion, ref string[] FieldsKeysIncluded, ref int NumberRecords, ref string[] TableData) =>
            D.T.TryGetValue(TableKey ?? "", out Tbl t) ? Out(t, ref TableVersion, ref FieldsKeysIncluded, ref NumberRecords, ref TableData) : 1;

        /// <summary>Stages the table; ApplyEditedTables puts it into the model in place of the held one.</summary>
        public int SetTableForEditingArray(string TableKey, ref int TableVersion, ref string[] FieldsKeysIncluded, int NumberRecords, ref string[] TableData)
        {
            int n = FieldsKeysIncluded?.Length ?? 0;
            if (string.IsNullOrEmpty(TableKey) || n == 0 || TableData == null || TableData.Length < n * NumberRecords) return 1;
            var t = new Tbl { Ver = TableVersion, F = (string[])FieldsKeysIncluded.Clone() };
            for (int i = 0; i < NumberRecords; i++) t.R.Add(TableData.Skip(i * n).Take(n).ToArray());
            D.Ed[TableKey] = t;
            return 0;
        }
        public int ApplyEditedTables(bool FillImportLog, ref int NumFatalErrors, ref int NumErrorMsgs, ref int NumWarnMsgs, ref int NumInfoMsgs, ref string ImportLog)
        {
            foreach (var e in D.Ed) D.T[e.Key] = e.Value;
            NumFatalErrors = NumErrorMsgs = NumWarnMsgs = 0; NumInfoMsgs = D.Ed.Count;
            ImportLog = FillImportLog ? string.Join(Environment.NewLine, D.Ed.Keys.Select(k => "Applied table " + k)) : "";
            D.Ed.Clear();
            return 0;
        }

        public int SetLoadPatternsSelectedForDisplay(ref string[] LoadPatternList) { pats = Names(LoadPatternList); return 0; }
        public int SetLoadCasesSelectedForDisplay(ref string[] LoadCaseList) { cases = Names(LoadCaseList); return 0; }
        public int SetLoadCombinationsSelectedForDisplay(ref string[] LoadCombinationList) { combos = Names(LoadCombinationList); return 0; }
        static string[] Names(string[] l) => (l ?? new string[0]).Where(x => !string.IsNullOrEmpty(x)).ToArray();

        /// <summary>A result table built from the model, or a table the model holds. FieldKeyList and GroupName are not used.</summary>
        public int GetTableForDisplayArray(string TableKey, ref string[] FieldKeyList, string GroupName, ref int TableVersion, ref string[] FieldsKeysIncluded, ref int NumberRecords, ref string[] TableData)
        {
            var t = Display(TableKey ?? "");
            if (t == null && !D.T.TryGetValue(TableKey ?? "", out t)) return 1;
            return Out(t, ref TableVersion, ref FieldsKeysIncluded, ref NumberRecords, ref TableData);
        }

        static string N(double v) => v.ToString("R", System.Globalization.CultureInfo.InvariantCulture);

        /// <summary>
        /// The result tables, built from the model: story forces are minus the resultant of the
        /// loads at or above the story's top ("Top") or above the story below ("Bottom"), moments
        /// about the global origin at that level; masses (Calc.Masses) are lumped to the nearest
        /// story level, and per diaphragm also give the centre of mass and the moment of inertia
        /// of the point masses about it; base and joint reactions are those of cAnalysisResults.
        /// Result rows are given for the cases and combinations selected for display that have run.
        /// </summary>
        Tbl Display(string key)
        {
            if (!Fields.TryGetValue(key, out string[] f)) return null;
            var t = new Tbl { F = f };
            var sel = cases.Where(c => D.LC.Get(c) != null).Select(c => Tuple.Create(D.LC.Get(c).Name, false)).Concat(combos.Where(c => D.RC.Get(c) != null).Select(c => Tuple.Create(D.RC.Get(c).Name, true)))
                .Select(c => Tuple.Create(c.Item1, c.Item2 ? "Combination" : D.LC.Get(c.Item1).T == eLoadCaseType.LinearStatic ? "LinStatic" : "NonStatic", Calc.Forces(D, c.Item1, c.Item2)))
                .Where(c => c.Item3 != null).ToList();
            var stories = D.St.Reverse().ToList();
            switch (key.ToLowerInvariant())
            {
                case "story forces":
                    foreach (var c in sel)
                        for (int i = 0; i < stories.Count; i++)
                        {
                            double top = stories[i].Z, bot = i + 1 < stories.Count ? stories[i + 1].Z : D.BaseZ;
                            foreach (var cut in new[] { Tuple.Create("Top", top, true), Tuple.Create("Bottom", bot, false) })
                            {
                                var r = Calc.Sum(c.Item3.Where(x => cut.Item3 ? x.At[2] >= cut.Item2 - 1e-9 : x.At[2] > cut.Item2 + 1e-9), new[] { 0, 0, cut.Item2 });
                                t.R.Add(new[] { stories[i].Name, c.Item1, c.Item2, "", cut.Item1, N(-r[0][2]), N(-r[0][0]), N(-r[0][1]), N(-r[1][2]), N(-r[1][0]), N(-r[1][1]) });
                            }
                        }
                    break;
                case "mass summary by story":
                    var ms = Calc.Masses(D);
                    foreach (var st in stories.Select(x => x.Name).Concat(new[] { "Base" }))
                    {
                        double m = ms.Where(x => Calc.StoryAt(D, x.At[2]) == st).Sum(x => x.F[0]);
                        t.R.Add(new[] { st, N(m), N(m), N(m) });
                    }
                    break;
                case "mass summary by diaphragm":
                    var md = Calc.Masses(D).Select(x => Tuple.Create(Calc.StoryAt(D, x.At[2]), Calc.Diaphragm(D, x.On), x)).Where(x => x.Item2 != "").ToList();
                    foreach (var st in stories)
                        foreach (var g in md.Where(x => x.Item1 == st.Name).GroupBy(x => x.Item2))
                        {
                            double m = g.Sum(x => x.Item3.F[0]), cx = g.Sum(x => x.Item3.F[0] * x.Item3.At[0]) / m, cy = g.Sum(x => x.Item3.F[0] * x.Item3.At[1]) / m;
                            double mmi = g.Sum(x => x.Item3.F[0] * (Math.Pow(x.Item3.At[0] - cx, 2) + Math.Pow(x.Item3.At[1] - cy, 2)));
                            t.R.Add(new[] { st.Name, g.Key, N(m), N(m), N(mmi), N(cx), N(cy) });
                        }
                    break;
                case "base reactions":
                    foreach (var c in sel)
                    {
                        var r = Calc.Sum(c.Item3, new double[3]);
                        t.R.Add(new[] { c.Item1, c.Item2, "" }.Concat(r.SelectMany(v => v).Select(v => N(-v))).Concat(new[] { "0", "0", "0" }).ToArray());
                    }
                    break;
                case "joint reactions":
                    var sup = Calc.Supports(D).ToList();
                    foreach (var c in sel)
                        foreach (var p in sup)
                        {
                            var r = Calc.Sum(c.Item3, p.C);
                            t.R.Add(new[] { Calc.StoryAt(D, p.C[2]), p.Name, p.Name, c.Item1, c.Item2, "" }.Concat(r.SelectMany(v => v).Select(v => N(-v / sup.Count))).ToArray());
                        }
                    break;
            }
            return t;
        }
    }
}
