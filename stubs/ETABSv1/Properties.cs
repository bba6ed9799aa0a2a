// Stands in for the ETABS API's property definitions: materials (cPropMaterial), frame sections
// (cPropFrame), area sections (cPropArea), link properties (cPropLink) and line and area springs
// (cPropLineSpring, cPropAreaSpring). There is no material or section library: AddMaterial and
// ImportProp record the name, type and source only.
using System;
using System.Collections.Generic;
using System.Linq;

namespace ETABSv1
{
    public class cPropMaterial
    {
        readonly cSapModel s;
        internal cPropMaterial(cSapModel s) { this.s = s; }
        Tab<Mat> T => s.D.M;
        public int GetNameList(ref int NumberNames, ref string[] MyName, eMatType MatType = 0) => U.List(T.Where(m => MatType == 0 || m.T == MatType).Select(m => m.Name), ref NumberNames, ref MyName);
        public int Count(eMatType MatType = 0) => T.Count(m => MatType == 0 || m.T == MatType);
        public int SetMaterial(string Name, eMatType MatType, int Color = -1, string Notes = "", string GUID = "")
        {
            var m = T.Get(Name) ?? T.Put(new Mat { Name = Name });
            m.T = MatType; m.Guid = GUID;
            return U.Put(m, "Info", Color, Notes);
        }
        public int AddMaterial(ref string Name, eMatType MatType, string Region, string Standard, string Grade, string UserName = "")
        {
            Name = string.IsNullOrEmpty(UserName) ? (string.IsNullOrEmpty(Name) ? Grade : Name) : UserName;
            if (string.IsNullOrEmpty(Name)) return 1;
            SetMaterial(Name, MatType);
            return U.Put(T.Get(Name), "Library", Region, Standard, Grade);
        }
        /// <summary>G = E / (2 (1 + U)).</summary>
        public int GetMPIsotropic(string Name, ref double E, ref double U, ref double A, ref double G, double Temp = 0)
        {
            var m = T.Get(Name);
            if (m == null) return 1;
            E = m.E; U = m.U; A = m.A; G = m.E / (2 * (1 + m.U));
            return 0;
        }
        /// <summary>
        /// Temp is ignored and only one set of values is kept per material in this stub, whereas
        /// ETABS applies the data at the given temperature, which must already be defined for that
        /// material.
        /// </summary>
        public int SetMPIsotropic(string Name, double E, double U, double A, double Temp = 0) { var m = T.Get(Name); if (m == null) return 1; m.E = E; m.U = U; m.A = A; return 0; }
        public int SetMPOrthotropic(string Name, ref double[] E, ref double[] U, ref double[] A, ref double[] G, double Temp = 0)
        {
            var m = T.Get(Name);
            if (m == null) return 1;
            m.E = E[0]; m.U = U[0]; m.A = A[0];
            return ETABSv1.U.Put(m, "Orthotropic", E.Clone(), U.Clone(), A.Clone(), G.Clone());
        }
        /// <summary>Weight and mass per volume; one follows from the other through g in the present units.</summary>
        public int GetWeightAndMass(string Name, ref double W, ref double M, double Temp = 0) { var m = T.Get(Name); if (m == null) return 1; W = m.W; M = m.W / s.D.Gravity; return 0; }
        /// <summary>MyOption 1 gives the weight per volume, 2 the mass per volume.</summary>
        public int SetWeightAndMass(string Name, int MyOption, double Value, double Temp = 0)
        {
            var m = T.Get(Name);
            if (m == null || MyOption < 1 || MyOption > 2) return 1;
            m.W = MyOption == 1 ? Value : Value * s.D.Gravity;
            return 0;
        }
        public int SetDamping(string Name, double ModalRatio, double ViscousMassCoeff, double ViscousStiffCoeff, double HystereticMassCoeff, double HystereticStiffCoeff, double Temp = 0) =>
            U.Put(T.Get(Name), "Damping", ModalRatio, ViscousMassCoeff, ViscousStiffCoeff, HystereticMassCoeff, HystereticStiffCoeff);
        public int SetOSteel_1(string Name, double Fy, double Fu, double EFy, double EFu, int SSType, int SSHysType, double StrainAtHardening, double StrainAtMaxStress, double StrainAtRupture, double FinalSlope, double Temp = 0) =>
            U.Put(T.Get(Name), "Steel", Fy, Fu, EFy, EFu, SSType, SSHysType, StrainAtHardening, StrainAtMaxStress, StrainAtRupture, FinalSlope);
        public int GetOSteel_1(string Name, ref double Fy, ref double Fu, ref double EFy, ref double EFu, ref int SSType, ref int SSHysType, ref double StrainAtHardening,
            ref double StrainAtMaxStress, ref double StrainAtRupture, ref double FinalSlope, double Temp = 0)
        {
            var m = T.Get(Name);
            if (m == null || m.T != eMatType.Steel) return 1;
            Fy = m.V("Steel", 0, 0.0); Fu = m.V("Steel", 1, 0.0); EFy = m.V("Steel", 2, 0.0); EFu = m.V("Steel", 3, 0.0); SSType = m.V("Steel", 4, 0); SSHysType = m.V("Steel", 5, 0);
            StrainAtHardening = m.V("Steel", 6, 0.0); StrainAtMaxStress = m.V("Steel", 7, 0.0); StrainAtRupture = m.V("Steel", 8, 0.0); FinalSlope = m.V("Steel", 9, 0.0);
            return 0;
        }
        public int SetOConcrete_1(string Name, double Fc, bool IsLightweight, double FcsFactor, int SSType, int SSHysType, double StrainAtFc, double StrainUltimate, double FinalSlope, double FrictionAngle = 0, double DilatationalAngle = 0, double Temp = 0) =>
            U.Put(T.Get(Name), "Concrete", Fc, IsLightweight, FcsFactor, SSType, SSHysType, StrainAtFc, StrainUltimate, FinalSlope, FrictionAngle, DilatationalAngle);
        public int SetORebar_1(string Name, double Fy, double Fu, double EFy, double EFu, int SSType, int SSHysType, double StrainAtHardening, double StrainUltimate, double FinalSlope, bool UseCaltransSSDefaults, double Temp = 0) =>
            U.Put(T.Get(Name), "Rebar", Fy, Fu, EFy, EFu, SSType, SSHysType, StrainAtHardening, StrainUltimate, FinalSlope, UseCaltransSSDefaults);
        /// <summary>The model's mass source: element self mass, added mass, and loads of patterns times factors.</summary>
        public int SetMassSource_1(ref bool IncludeElements, ref bool IncludeAddedMass, ref bool IncludeLoads, int NumberLoads, ref string[] LoadPat, ref double[] sf)
        {
            if (IncludeLoads && LoadPat.Take(NumberLoads).Any(p => s.D.LP.Get(p) == null)) return 1;
            return U.Put(s.D.Set, "MassSource", IncludeElements, IncludeAddedMass, IncludeLoads, LoadPat.Take(NumberLoads).ToArray(), sf.Take(NumberLoads).ToArray());
        }
    }

    /// <summary>
    /// Frame sections. Dimensions are kept in the order of their getter; GetSectProps computes the
    /// properties of rectangles, circles and pipes and returns those given for general sections.
    /// </summary>
    public class cPropFrame
    {
        readonly cSapModel s;
        internal cPropFrame(cSapModel s) { this.s = s; }
        Tab<Sec> T => s.D.S;
        int Put(string Name, eFramePropType t, string mat, int color, string notes, string guid, params double[] d)
        {
            if (string.IsNullOrEmpty(Name)) return 1;
            var x = T.Put(new Sec { Name = Name, T = (int)t, Mat = mat, D = d, Guid = guid });
            return U.Put(x, "Info", color, notes);
        }
        double[] Get(string Name, eFramePropType t, ref string FileName, ref string MatProp, ref int Color, ref string Notes, ref string GUID)
        {
            var x = T.Get(Name);
            if (x == null || x.T != (int)t) return null;
            FileName = x.File; MatProp = x.Mat; Color = x.V("Info", 0, -1); Notes = x.V("Info", 1, ""); GUID = x.Guid;
            return x.D.Concat(new double[16]).ToArray();
        }
        public int GetNameList(ref int NumberNames, ref string[] MyName, eFramePropType PropType = 0) => U.List(T.Where(x => PropType == 0 || x.T == (int)PropType).Select(x => x.Name), ref NumberNames, ref MyName);
        public int SetRectangle(string Name, string MatProp, double T3, double T2, int Color = -1, string Notes = "", string GUID = "") =>
            s.D.M.Get(MatProp) == null ? 1 : Put(Name, eFramePropType.Rectangular, MatProp, Color, Notes, GUID, T3, T2);
        int Set(eFramePropType t, string Name, string MatProp, int Color, string Notes, string GUID, params double[] d) =>
            s.D.M.Get(MatProp) == null ? 1 : Put(Name, t, MatProp, Color, Notes, GUID, d);
        public int SetCircle(string Name, string MatProp, double T3, int Color = -1, string Notes = "", string GUID = "") => Set(eFramePropType.Circle, Name, MatProp, Color, Notes, GUID, T3);
        public int SetPipe(string Name, string MatProp, double T3, double TW, int Color = -1, string Notes = "", string GUID = "") => Set(eFramePropType.Pipe, Name, MatProp, Color, Notes, GUID, T3, TW);
        public int SetAngle(string Name, string MatProp, double T3, double T2, double Tf, double Tw, int Color = -1, string Notes = "", string GUID = "") => Set(eFramePropType.Angle, Name, MatProp, Color, Notes, GUID, T3, T2, Tf, Tw);
        public int SetChannel(string Name, string MatProp, double T3, double T2, double Tf, double Tw, int Color = -1, string Notes = "", string GUID = "") => Set(eFramePropType.Channel, Name, MatProp, Color, Notes, GUID, T3, T2, Tf, Tw);
        public int SetTee(string Name, string MatProp, double T3, double T2, double Tf, double Tw, int Color = -1, string Notes = "", string GUID = "") => Set(eFramePropType.T, Name, MatProp, Color, Notes, GUID, T3, T2, Tf, Tw);
        public int SetTube(string Name, string MatProp, double T3, double T2, double Tf, double Tw, int Color = -1, string Notes = "", string GUID = "") => Set(eFramePropType.Box, Name, MatProp, Color, Notes, GUID, T3, T2, Tf, Tw);
        public int SetDblAngle(string Name, string MatProp, double T3, double T2, double Tf, double Tw, double Dis, int Color = -1, string Notes = "", string GUID = "") => Set(eFramePropType.DblAngle, Name, MatProp, Color, Notes, GUID, T3, T2, Tf, Tw, Dis);
        public int SetDblChannel(string Name, string MatProp, double T3, double T2, double Tf, double Tw, double Dis, int Color = -1, string Notes = "", string GUID = "") => Set(eFramePropType.DbChannel, Name, MatProp, Color, Notes, GUID, T3, T2, Tf, Tw, Dis);
        public int SetISection(string Name, string MatProp, double T3, double T2, double Tf, double Tw, double T2b, double Tfb, int Color = -1, string Notes = "", string GUID = "") => Set(eFramePropType.I, Name, MatProp, Color, Notes, GUID, T3, T2, Tf, Tw, T2b, Tfb);
        public int SetColdC(string Name, string MatProp, double T3, double T2, double Thickness, double Radius, double LipDepth, int Color = -1, string Notes = "", string GUID = "") => Set(eFramePropType.Cold_C, Name, MatProp, Color, Notes, GUID, T3, T2, Thickness, Radius, LipDepth);
        public int SetGeneral(string Name, string MatProp, double T3, double T2, double Area, double As2, double As3, double Torsion, double I22, double I33, double S22, double S33, double Z22, double Z33, double R22, double R33,
            int Color = -1, string Notes = "", string GUID = "") => Set(eFramePropType.General, Name, MatProp, Color, Notes, GUID, T3, T2, Area, As2, As3, Torsion, I22, I33, S22, S33, Z22, Z33, R22, R33);
        public int GetRectangle(string Name, ref string FileName, ref string MatProp, ref double T3, ref double T2, ref int Color, ref string Notes, ref string GUID)
        {
            var d = Get(Name, eFramePropType.Rectangular, ref FileName, ref MatProp, ref Color, ref Notes, ref GUID);
            if (d == null) return 1;
            T3 = d[0]; T2 = d[1];
            return 0;
        }
        public int GetCircle(string Name, ref string FileName, ref string MatProp, ref double T3, ref int Color, ref string Notes, ref string GUID)
        {
            var d = Get(Name, eFramePropType.Circle, ref FileName, ref MatProp, ref Color, ref Notes, ref GUID);
            if (d == null) return 1;
            T3 = d[0];
            return 0;
        }
        public int GetPipe(string Name, ref string FileName, ref string MatProp, ref double T3, ref double TW, ref int Color, ref string Notes, ref string GUID)
        {
            var d = Get(Name, eFramePropType.Pipe, ref FileName, ref MatProp, ref Color, ref Notes, ref GUID);
            if (d == null) return 1;
            T3 = d[0]; TW = d[1];
            return 0;
        }
        int Four(eFramePropType t, string Name, ref string FileName, ref string MatProp, ref double T3, ref double T2, ref double Tf, ref double Tw, ref int Color, ref string Notes, ref string GUID)
        {
            var d = Get(Name, t, ref FileName, ref MatProp, ref Color, ref Notes, ref GUID);
            if (d == null) return 1;
            T3 = d[0]; T2 = d[1]; Tf = d[2]; Tw = d[3];
            return 0;
        }
        public int GetAngle(string Name, ref string FileName, ref string MatProp, ref double T3, ref double T2, ref double Tf, ref double Tw, ref int Color, ref string Notes, ref string GUID) =>
            Four(eFramePropType.Angle, Name, ref FileName, ref MatProp, ref T3, ref T2, ref Tf, ref Tw, ref Color, ref Notes, ref GUID);
        public int GetChannel(string Name, ref string FileName, ref string MatProp, ref double T3, ref double T2, ref double Tf, ref double Tw, ref int Color, ref string Notes, ref string GUID) =>
            Four(eFramePropType.Channel, Name, ref FileName, ref MatProp, ref T3, ref T2, ref Tf, ref Tw, ref Color, ref Notes, ref GUID);
        public int GetTee(string Name, ref string FileName, ref string MatProp, ref double T3, ref double T2, ref double Tf, ref double Tw, ref int Color, ref string Notes, ref string GUID) =>
            Four(eFramePropType.T, Name, ref FileName, ref MatProp, ref T3, ref T2, ref Tf, ref Tw, ref Color, ref Notes, ref GUID);
        public int GetTube(string Name, ref string FileName, ref string MatProp, ref double T3, ref double T2, ref double Tf, ref double Tw, ref int Color, ref string Notes, ref string GUID) =>
            Four(eFramePropType.Box, Name, ref FileName, ref MatProp, ref T3, ref T2, ref Tf, ref Tw, ref Color, ref Notes, ref GUID);
        int Five(eFramePropType t, string Name, ref string FileName, ref string MatProp, ref double T3, ref double T2, ref double Tf, ref double Tw, ref double Dis, ref int Color, ref string Notes, ref string GUID)
        {
            var d = Get(Name, t, ref FileName, ref MatProp, ref Color, ref Notes, ref GUID);
            if (d == null) return 1;
            T3 = d[0]; T2 = d[1]; Tf = d[2]; Tw = d[3]; Dis = d[4];
            return 0;
        }
        public int GetDblAngle(string Name, ref string FileName, ref string MatProp, ref double T3, ref double T2, ref double Tf, ref double Tw, ref double Dis, ref int Color, ref string Notes, ref string GUID) =>
            Five(eFramePropType.DblAngle, Name, ref FileName, ref MatProp, ref T3, ref T2, ref Tf, ref Tw, ref Dis, ref Color, ref Notes, ref GUID);
        public int GetDblChannel(string Name, ref string FileName, ref string MatProp, ref double T3, ref double T2, ref double Tf, ref double Tw, ref double Dis, ref int Color, ref string Notes, ref string GUID) =>
            Five(eFramePropType.DbChannel, Name, ref FileName, ref MatProp, ref T3, ref T2, ref Tf, ref Tw, ref Dis, ref Color, ref Notes, ref GUID);
        public int GetISection(string Name, ref string FileName, ref string MatProp, ref double T3, ref double T2, ref double Tf, ref double Tw, ref double T2b, ref double Tfb, ref int Color, ref string Notes, ref string GUID)
        {
            var d = Get(Name, eFramePropType.I, ref FileName, ref MatProp, ref Color, ref Notes, ref GUID);
            if (d == null) return 1;
            T3 = d[0]; T2 = d[1]; Tf = d[2]; Tw = d[3]; T2b = d[4]; Tfb = d[5];
            return 0;
        }
        public int GetGeneral(string Name, ref string FileName, ref string MatProp, ref double T3, ref double T2, ref double Area, ref double As2, ref double As3, ref double Torsion,
            ref double I22, ref double I33, ref double S22, ref double S33, ref double Z22, ref double Z33, ref double R22, ref double R33, ref int Color, ref string Notes, ref string GUID)
        {
            var d = Get(Name, eFramePropType.General, ref FileName, ref MatProp, ref Color, ref Notes, ref GUID);
            if (d == null) return 1;
            T3 = d[0]; T2 = d[1]; Area = d[2]; As2 = d[3]; As3 = d[4]; Torsion = d[5]; I22 = d[6]; I33 = d[7]; S22 = d[8]; S33 = d[9]; Z22 = d[10]; Z33 = d[11]; R22 = d[12]; R33 = d[13];
            return 0;
        }
        public int SetNonPrismatic(string Name, int NumberItems, ref string[] StartSec, ref string[] EndSec, ref double[] MyLength, ref int[] MyType, ref int[] EI33, ref int[] EI22,
            int Color = -1, string Notes = "", string GUID = "")
        {
            if (NumberItems < 1 || StartSec.Take(NumberItems).Concat(EndSec.Take(NumberItems)).Any(x => T.Get(x) == null)) return 1;
            Put(Name, eFramePropType.Variable, "", Color, Notes, GUID);
            return U.Put(T.Get(Name), "NonPrismatic", StartSec.Take(NumberItems).ToArray(), EndSec.Take(NumberItems).ToArray(), MyLength.Take(NumberItems).ToArray(),
                MyType.Take(NumberItems).ToArray(), EI33.Take(NumberItems).ToArray(), EI22.Take(NumberItems).ToArray());
        }
        public int GetNonPrismatic(string Name, ref int NumberItems, ref string[] StartSec, ref string[] EndSec, ref double[] MyLength, ref int[] MyType, ref int[] EI33, ref int[] EI22,
            ref int Color, ref string Notes, ref string GUID)
        {
            string f = "", m = "";
            if (Get(Name, eFramePropType.Variable, ref f, ref m, ref Color, ref Notes, ref GUID) == null) return 1;
            var x = T.Get(Name);
            StartSec = x.V("NonPrismatic", 0, new string[0]); EndSec = x.V("NonPrismatic", 1, new string[0]); MyLength = x.V("NonPrismatic", 2, new double[0]);
            MyType = x.V("NonPrismatic", 3, new int[0]); EI33 = x.V("NonPrismatic", 4, new int[0]); EI22 = x.V("NonPrismatic", 5, new int[0]); NumberItems = StartSec.Length;
            return 0;
        }
        public int SetAutoSelectSteel(string Name, int NumberItems, ref string[] SectName, string AutoStartSection = "Median", string Notes = "", string GUID = "")
        {
            if (NumberItems < 1 || SectName.Take(NumberItems).Any(x => T.Get(x) == null)) return 1;
            Put(Name, eFramePropType.Auto, "", -1, Notes, GUID);
            return U.Put(T.Get(Name), "Auto", SectName.Take(NumberItems).ToArray(), AutoStartSection);
        }
        public int GetAutoSelectSteel(string Name, ref int NumberItems, ref string[] SectName, ref string AutoStartSection, ref string Notes, ref string GUID)
        {
            string f = "", m = ""; int c = 0;
            if (Get(Name, eFramePropType.Auto, ref f, ref m, ref c, ref Notes, ref GUID) == null) return 1;
            SectName = T.Get(Name).V("Auto", 0, new string[0]); AutoStartSection = T.Get(Name).V("Auto", 1, ""); NumberItems = SectName.Length;
            return 0;
        }
        /// <summary>Records the section by name, material and source; no section library is read, so its type and dimensions stay unknown.</summary>
        public int ImportProp(string Name, string MatProp, string FileName, string PropName, int Color = -1, string Notes = "", string GUID = "")
        {
            if (string.IsNullOrEmpty(Name) || s.D.M.Get(MatProp) == null) return 1;
            // The imported section keeps its default type, so GetISection, GetTube and the other
            // typed getters return 1 for it in this stub, whereas ETABS reads the section from the
            // property file and reports it under its shape.
            T.Put(new Sec { Name = Name, Mat = MatProp, File = FileName, Guid = GUID }).X["Import"] = new object[] { PropName, Color, Notes };
            return 0;
        }
        public int SetModifiers(string Name, ref double[] Value) { var x = T.Get(Name); if (x == null) return 1; x.Mod = (double[])Value.Clone(); return 0; }
        /// <summary>Computed for rectangles (T3 depth, T2 width), circles and pipes; given for general sections; 1 for the others.</summary>
        public int GetSectProps(string Name, ref double Area, ref double As2, ref double As3, ref double Torsion, ref double I22, ref double I33,
            ref double S22, ref double S33, ref double Z22, ref double Z33, ref double R22, ref double R33)
        {
            // Only rectangles, circles, pipes and general sections give properties in this stub,
            // and every other shape returns 1, whereas ETABS reports section properties for any
            // defined frame section.
            var p = Props(T.Get(Name));
            if (p == null) return 1;
            Area = p[0]; As2 = p[1]; As3 = p[2]; Torsion = p[3]; I22 = p[4]; I33 = p[5]; S22 = p[6]; S33 = p[7]; Z22 = p[8]; Z33 = p[9]; R22 = p[10]; R33 = p[11];
            return 0;
        }
        /// <summary>A, As2, As3, J, I22, I33, S22, S33, Z22, Z33, r22, r33 of a section, or null.</summary>
        internal static double[] Props(Sec x)
        {
            if (x == null) return null;
            double[] d = x.D.Concat(new double[16]).ToArray();
            double h = d[0], b = d[1], A, I3, I2, J, Z3, Z2, As;
            switch ((eFramePropType)x.T)
            {
                case eFramePropType.General: return d.Skip(2).Take(12).ToArray();
                case eFramePropType.Rectangular:
                    double a = Math.Max(h, b), c = Math.Min(h, b);
                    A = b * h; I3 = b * h * h * h / 12; I2 = h * b * b * b / 12; Z3 = b * h * h / 4; Z2 = h * b * b / 4; As = A * 5 / 6;
                    J = a * c * c * c * (1.0 / 3 - 0.21 * c / a * (1 - Math.Pow(c / a, 4) / 12));
                    return new[] { A, As, As, J, I2, I3, 2 * I2 / b, 2 * I3 / h, Z2, Z3, Math.Sqrt(I2 / A), Math.Sqrt(I3 / A) };
                case eFramePropType.Circle:
                case eFramePropType.Pipe:
                    double di = x.T == (int)eFramePropType.Pipe ? h - 2 * b : 0;
                    A = Math.PI * (h * h - di * di) / 4; I3 = Math.PI * (Math.Pow(h, 4) - Math.Pow(di, 4)) / 64; Z3 = (h * h * h - di * di * di) / 6;
                    As = di > 0 ? A / 2 : 0.9 * A;
                    return new[] { A, As, As, 2 * I3, I3, I3, 2 * I3 / h, 2 * I3 / h, Z3, Z3, Math.Sqrt(I3 / A), Math.Sqrt(I3 / A) };
                default: return null;
            }
        }
    }

    /// <summary>Area sections: kind 1 slab, 2 deck, 3 wall (the GetNameList PropType filter).</summary>
    public class cPropArea
    {
        readonly cSapModel s;
        internal cPropArea(cSapModel s) { this.s = s; }
        Tab<Shl> T => s.D.Sh;
        int Put(string Name, int kind, int sub, eShellType sh, string mat, double th, int color, string notes, string guid)
        {
            if (string.IsNullOrEmpty(Name) || s.D.M.Get(mat) == null) return 1;
            var x = T.Get(Name) ?? T.Put(new Shl { Name = Name });
            x.Kind = kind; x.Sub = sub; x.Sh = sh; x.Mat = mat; x.Th = th; x.Guid = guid;
            return U.Put(x, "Info", color, notes);
        }
        Shl Get(string Name, int kind, ref eShellType sh, ref string mat, ref double th, ref int color, ref string notes, ref string guid)
        {
            var x = T.Get(Name);
            if (x == null || x.Kind != kind) return null;
            sh = x.Sh; mat = x.Mat; th = x.Th; color = x.V("Info", 0, -1); notes = x.V("Info", 1, ""); guid = x.Guid;
            return x;
        }
        public int GetNameList(ref int NumberNames, ref string[] MyName, int PropType = 0) => U.List(T.Where(x => PropType == 0 || x.Kind == PropType).Select(x => x.Name), ref NumberNames, ref MyName);
        public int SetSlab(string Name, eSlabType SlabType, eShellType ShellType, string MatProp, double Thickness, int color = -1, string notes = "", string GUID = "") =>
            Put(Name, 1, (int)SlabType, ShellType, MatProp, Thickness, color, notes, GUID);
        public int SetWall(string Name, eWallPropType WallPropType, eShellType ShellType, string MatProp, double Thickness, int color = -1, string notes = "", string GUID = "") =>
            Put(Name, 3, (int)WallPropType, ShellType, MatProp, Thickness, color, notes, GUID);
        public int SetDeck(string Name, eDeckType DeckType, eShellType ShellType, string DeckMatProp, double Thickness, int color = -1, string notes = "", string GUID = "") =>
            Put(Name, 2, (int)DeckType, ShellType, DeckMatProp, Thickness, color, notes, GUID);
        public int GetSlab(string Name, ref eSlabType SlabType, ref eShellType ShellType, ref string MatProp, ref double Thickness, ref int color, ref string notes, ref string GUID)
        {
            var x = Get(Name, 1, ref ShellType, ref MatProp, ref Thickness, ref color, ref notes, ref GUID);
            if (x == null) return 1;
            SlabType = (eSlabType)x.Sub;
            return 0;
        }
        public int GetWall(string Name, ref eWallPropType WallPropType, ref eShellType ShellType, ref string MatProp, ref double Thickness, ref int color, ref string notes, ref string GUID)
        {
            var x = Get(Name, 3, ref ShellType, ref MatProp, ref Thickness, ref color, ref notes, ref GUID);
            if (x == null) return 1;
            WallPropType = (eWallPropType)x.Sub;
            return 0;
        }
        public int GetDeck(string Name, ref eDeckType DeckType, ref eShellType ShellType, ref string DeckMatProp, ref double Thickness, ref int color, ref string notes, ref string GUID)
        {
            var x = Get(Name, 2, ref ShellType, ref DeckMatProp, ref Thickness, ref color, ref notes, ref GUID);
            if (x == null) return 1;
            DeckType = (eDeckType)x.Sub;
            return 0;
        }
        public int SetDeckFilled(string Name, double SlabDepth, double RibDepth, double RibWidthTop, double RibWidthBot, double RibSpacing, double ShearThickness, double UnitWeight,
            double ShearStudDia, double ShearStudHt, double ShearStudFu) =>
            U.Put(T.Get(Name), "Deck", SlabDepth, RibDepth, RibWidthTop, RibWidthBot, RibSpacing, ShearThickness, UnitWeight, ShearStudDia, ShearStudHt, ShearStudFu);
        public int SetDeckUnfilled(string Name, double RibDepth, double RibWidthTop, double RibWidthBot, double RibSpacing, double ShearThickness, double UnitWeight) =>
            U.Put(T.Get(Name), "Deck", RibDepth, RibWidthTop, RibWidthBot, RibSpacing, ShearThickness, UnitWeight);
        public int SetDeckSolidSlab(string Name, double SlabDepth, double ShearStudDia, double ShearStudHt, double ShearStudFu) =>
            U.Put(T.Get(Name), "Deck", SlabDepth, ShearStudDia, ShearStudHt, ShearStudFu);
        public int SetModifiers(string Name, ref double[] Value) { var x = T.Get(Name); if (x == null) return 1; x.Mod = (double[])Value.Clone(); return 0; }
        public int SetShellDesign(string Name, string MatProp, int SteelLayoutOption, double DesignCoverTopDir1, double DesignCoverTopDir2, double DesignCoverBotDir1, double DesignCoverBotDir2) =>
            U.Put(T.Get(Name), "ShellDesign", MatProp, SteelLayoutOption, DesignCoverTopDir1, DesignCoverTopDir2, DesignCoverBotDir1, DesignCoverBotDir2);
        public int SetShellLayer_2(string Name, ref int NumberLayers, ref string[] LayerName, ref double[] Dist, ref double[] Thickness, ref int[] MyType, ref int[] NumIntegrationPts,
            ref string[] MatProp, ref double[] MatAng, ref int[] S11Type, ref int[] S22Type, ref int[] S12Type, ref int[] S13Type) =>
            U.Put(T.Get(Name), "Layers", LayerName.Clone(), Dist.Clone(), Thickness.Clone(), MyType.Clone(), NumIntegrationPts.Clone(), MatProp.Clone(), MatAng.Clone(), S11Type.Clone(), S22Type.Clone(), S12Type.Clone(), S13Type.Clone());
    }

    public class cPropLink
    {
        readonly cSapModel s;
        internal cPropLink(cSapModel s) { this.s = s; }
        int Put(string Name, string kind, params object[] v) { if (string.IsNullOrEmpty(Name)) return 1; return U.Put(s.D.PL.Get(Name) ?? s.D.PL.Put(new Obj { Name = Name }), kind, v); }
        public int SetGap(string Name, ref bool[] DOF, ref bool[] Fixd, ref bool[] NonLinear, ref double[] Ke, ref double[] Ce, ref double[] k, ref double[] dis, double DJ2, double DJ3, string Notes = "", string GUID = "") =>
            Put(Name, "Gap", DOF.Clone(), Fixd.Clone(), NonLinear.Clone(), Ke.Clone(), Ce.Clone(), k.Clone(), dis.Clone(), DJ2, DJ3, Notes, GUID);
        public int SetMultiLinearElastic(string Name, ref bool[] DOF, ref bool[] Fixd, ref bool[] NonLinear, ref double[] Ke, ref double[] Ce, double DJ2, double DJ3, string Notes = "", string GUID = "") =>
            Put(Name, "MultiLinearElastic", DOF.Clone(), Fixd.Clone(), NonLinear.Clone(), Ke.Clone(), Ce.Clone(), DJ2, DJ3, Notes, GUID);
        public int SetMultiLinearPlastic(string Name, ref bool[] DOF, ref bool[] Fixd, ref bool[] NonLinear, ref double[] Ke, ref double[] Ce, double DJ2, double DJ3, string Notes = "", string GUID = "") =>
            Put(Name, "MultiLinearPlastic", DOF.Clone(), Fixd.Clone(), NonLinear.Clone(), Ke.Clone(), Ce.Clone(), DJ2, DJ3, Notes, GUID);
        public int SetWeightAndMass(string Name, double W, double M, double R1, double R2, double R3) => s.D.PL.Get(Name) == null ? 1 : Put(Name, "WeightAndMass", W, M, R1, R2, R3);
        public int SetSpringData(string Name, double DefinedForThisLength, double DefinedForThisArea) => s.D.PL.Get(Name) == null ? 1 : Put(Name, "SpringData", DefinedForThisLength, DefinedForThisArea);
        public int SetMultiLinearPoints(string Name, int DOF, int NumberPoints, ref double[] F, ref double[] D, int MyType = 1, double a1 = 0, double a2 = 0, double b1 = 0, double b2 = 0, double eta = 0) =>
            s.D.PL.Get(Name) == null ? 1 : Put(Name, "Points" + DOF, F.Take(NumberPoints).ToArray(), D.Take(NumberPoints).ToArray(), MyType, a1, a2, b1, b2, eta);
    }

    public class cPropLineSpring
    {
        readonly cSapModel s;
        internal cPropLineSpring(cSapModel s) { this.s = s; }
        public int GetNameList(ref int NumberNames, ref string[] MyName) => U.List(s.D.LSpr.Select(x => x.Name), ref NumberNames, ref MyName);
        public int SetLineSpringProp(string Name, double U1, double U2, double U3, double R1, int NonlinearOption2, int NonlinearOption3, int Color = 0, string Notes = "", string iGUID = "") =>
            string.IsNullOrEmpty(Name) ? 1 : U.Put(s.D.LSpr.Put(new Obj { Name = Name, Guid = iGUID }), "Spring", U1, U2, U3, R1, NonlinearOption2, NonlinearOption3, Color, Notes);
    }

    public class cPropAreaSpring
    {
        readonly cSapModel s;
        internal cPropAreaSpring(cSapModel s) { this.s = s; }
        public int GetNameList(ref int NumberNames, ref string[] MyName) => U.List(s.D.ASpr.Select(x => x.Name), ref NumberNames, ref MyName);
        public int SetAreaSpringProp(string Name, double U1, double U2, double U3, int NonlinearOption3, int SpringOption, string SoilProfile, double EndLengthRatio, double Period,
            int Color = 0, string Notes = "", string iGUID = "") =>
            string.IsNullOrEmpty(Name) ? 1 : U.Put(s.D.ASpr.Put(new Obj { Name = Name, Guid = iGUID }), "Spring", U1, U2, U3, NonlinearOption3, SpringOption, SoilProfile, EndLengthRatio, Period, Color, Notes);
    }
}
