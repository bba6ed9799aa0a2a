/*
 * Defines load patterns that write automatic wind and seismic load settings into table rows of a
 * model reached through ETABSv1.cSapModel. Each exporting method first calls AddToModel on the
 * base pattern, then fills rows whose column names come from StringTable.Lookup. The user wind
 * pattern adds one row per story of each loadset to a table that the caller supplies. The
 * user-coefficient seismic pattern and the ASCE 7 wind pattern each load their own table, append
 * rows and write it back. The ASCE 7-16 and NBCC 2005 seismic classes only store parameters, and
 * their AddToModel overrides return false.
 */
namespace ZenviNia.Structure.SAP
{
    /// <summary>
    /// Wind pattern built from user loadsets. Every row it emits repeats the pattern Name, so all
    /// its loadsets stay grouped under one pattern.
    /// </summary>
    public class SAPLoadPatternAutoWindUser : SAPLoadPattern
    {
        /// <summary>
        /// Exported only on the very first row, as one of two looked-up strings.
        /// </summary>
        internal bool IsReversible = false;
        private System.Collections.Generic.List<SAPAutoWindUserLoadset> mLoadsets = new System.Collections.Generic.List<SAPAutoWindUserLoadset>();
        public SAPLoadPatternAutoWindUser() : base() { }
        /// <summary>
        /// Keeps the caller's list reference, so later changes to that list show up in the export.
        /// </summary>
        public SAPLoadPatternAutoWindUser(int id, string name, System.Collections.Generic.List<SAPAutoWindUserLoadset> loadsets, bool reversible) : base(id, name, LOADTYPE.WIND, 0) { mLoadsets = loadsets; IsReversible = reversible; }
        /// <summary>
        /// Appends rows to the caller's table but does not write the table back, so the caller must
        /// do that. fc multiplies every force. SF multiplies ForceZ and both positions. Example:
        /// with ForceX[i]=10 and fc=4.448 the cell holds 44.48. With ForceZ[i]=2, fc=4.448 and
        /// SF=12 it holds 106.752. Always returns true.
        /// </summary>
        internal bool ExportLoadsets(DatabaseTableBase table, double SF, double fc)
        {
            // Registers the pattern through table.SapModel before any of its rows are added.
            AddToModel(table.SapModel, SF);
            for (int j = 0; j < mLoadsets.Count; j++)
            {
                SAPAutoWindUserLoadset ls = mLoadsets[j];
                // Stories drives the loop, so Diaphragms must hold at least Stories.Count entries.
                // Each force or position list must either be empty or be at least that long, or
                // the indexer throws ArgumentOutOfRangeException.
                for (int i=0; i<ls.Stories.Count; i++)
                {
                    // Only a level whose mElevation is exactly 0 is written as "Base". Any other
                    // level uses its own Name.
                    string storyname = ProjectContext.ModelRegistry.Levels.getByID(ls.Stories[i]).mElevation == 0 ? "Base" : ProjectContext.ModelRegistry.Levels.getByID(ls.Stories[i]).Name;
                    TableRow row = table.AddRow();
                    row[StringTable.Lookup(55899)] = Name;
                    // The number is 1-based and restarts at 1 for each loadset. Stories of loadset
                    // 2 are numbered 1, 2, … again.
                    row[StringTable.Lookup(50188)] = (i + 1).ToString();
                    row[StringTable.Lookup(50178)] = storyname;
                    row[StringTable.Lookup(50236)] = ProjectContext.ModelRegistry.Constraints.getByID(ls.Diaphragms[i]).Name;
                    // An empty force list writes "0" for every story instead of throwing.
                    row[StringTable.Lookup(50253)] = ls.ForceX.Count < 1 ? "0" : (ls.ForceX[i] * fc).ToString(ggBasic.niDOT);
                    row[StringTable.Lookup(50248)] = ls.ForceY.Count < 1 ? "0" : (ls.ForceY[i] * fc).ToString(ggBasic.niDOT);
                    row[StringTable.Lookup(50245)] = ls.ForceZ.Count < 1 ? "0" : (ls.ForceZ[i] * fc * SF).ToString(ggBasic.niDOT);
                    // An empty position list writes an empty string, not "0", so the cell stays
                    // blank.
                    row[StringTable.Lookup(50242)] = ls.XPositions.Count < 1 ? "" : (ls.XPositions[i] * SF).ToString(ggBasic.niDOT);
                    row[StringTable.Lookup(50240)] = ls.YPositions.Count < 1 ? "" : (ls.YPositions[i] * SF).ToString(ggBasic.niDOT);
                    // Only the first story of the first loadset carries the loadset count and the
                    // reversible flag. If loadset 0 has no stories, no row carries them at all.
                    if (j == 0 && i == 0)
                    {
                        row[StringTable.Lookup(50287)] = mLoadsets.Count.ToString();
                        row[StringTable.Lookup(50639)] = IsReversible ? StringTable.Lookup(50625) : StringTable.Lookup(50628);
                    }
                }
            }
            return true;
        }
    }
    /// <summary>
    /// Holds the forces and plan position of a single diaphragm, named by string.
    /// </summary>
    public class SAPAutoWindUserLoad
    {
        internal string Diaphragm = "";
        internal double ForceX;
        internal double ForceY;
        internal double ForceZ;
        internal double XPosition;
        internal double YPosition;
        public SAPAutoWindUserLoad() { }
        public SAPAutoWindUserLoad(string diaphragm, double fx, double fy, double fz, double xPos, double yPos) { Diaphragm = diaphragm; ForceX = fx; ForceY = fy; ForceZ = fz; XPosition = xPos; YPosition = yPos; }
        public override string ToString()
        {
            // Uses parameterless double.ToString, so the decimal separator follows the current
            // culture. The export rows instead format with ggBasic.niDOT.
            return "{Diaphragm=\"" + Diaphragm + "\" Fx=" + ForceX.ToString() + " Fy=" + ForceY.ToString() + " Fz=" + ForceZ.ToString() + " XPos=" + XPosition.ToString() + " YPos=" + YPosition.ToString() + " }";
        }
    }
    /// <summary>
    /// Parallel lists in which index i describes the i-th story of the loadset. Stories and
    /// Diaphragms hold level and constraint ids that are resolved through
    /// ProjectContext.ModelRegistry at export time.
    /// </summary>
    public class SAPAutoWindUserLoadset
    {
        internal System.Collections.Generic.List<int> Stories = new System.Collections.Generic.List<int>();
        internal System.Collections.Generic.List<int> Diaphragms = new System.Collections.Generic.List<int>();
        internal System.Collections.Generic.List<double> ForceX= new System.Collections.Generic.List<double>();
        internal System.Collections.Generic.List<double> ForceY = new System.Collections.Generic.List<double>();
        internal System.Collections.Generic.List<double> ForceZ = new System.Collections.Generic.List<double>();
        internal System.Collections.Generic.List<double> XPositions = new System.Collections.Generic.List<double>();
        internal System.Collections.Generic.List<double> YPositions = new System.Collections.Generic.List<double>();
        public SAPAutoWindUserLoadset() { }
        /// <summary>
        /// Stores the seven list references as given, without copying or checking their lengths.
        /// </summary>
        public SAPAutoWindUserLoadset(System.Collections.Generic.List<int> stories, System.Collections.Generic.List<int> diaphragms, System.Collections.Generic.List<double> fx, System.Collections.Generic.List<double> fy, System.Collections.Generic.List<double> fz, System.Collections.Generic.List<double> Xpos, System.Collections.Generic.List<double> Ypos) { Stories = stories; Diaphragms = diaphragms; ForceX = fx; ForceY = fy; ForceZ = fz;XPositions = Xpos; YPositions = Ypos; }
    }
    /// <summary>
    /// Seismic pattern driven by a user base-shear coefficient and a building-height exponent, with
    /// optional eccentricity overrides for each story and diaphragm.
    /// </summary>
    public class SAPLoadPatternAutoSeismicUserCoeff : SAPLoadPattern
    {
        /// <summary>
        /// A value of 0 for either id selects a default. The top becomes
        /// BuildingStory.GetTopStoryName, and the bottom becomes "Base".
        /// </summary>
        public int mBottomStoryId = 0;
        public int mTopStoryId = 0;
        public bool mXDir = true;
        public bool mXDirPosEcc = true;
        public bool mXDirNegEcc = true;
        public bool mYDir = true;
        public bool mYDirPosEcc = true;
        public bool mYDirNegEcc = true;
        public double mEccentricity = 0.05;
        public double mBaseShearCoeff = 0.1;
        public double mBuildingHeightExp = 1.0;
        /// <summary>
        /// Each entry becomes its own table row. An empty list produces exactly one row.
        /// </summary>
        public System.Collections.Generic.List<SAPEccentricityOverride> mEccOverwrites = new System.Collections.Generic.List<SAPEccentricityOverride>();
        public SAPLoadPatternAutoSeismicUserCoeff(int id, string name, bool xDirc
                 , bool xDircPosEcc, bool xDircNegEcc, bool yDirc, bool yDircPosEcc, bool yDircNegEcc, double eccentricity, int bottomStory, int topStory, double baseShearCoeff, double buildHeighExp, System.Collections.Generic.List<SAPEccentricityOverride> eccOverwrites) : base(id, name, LOADTYPE.QUAKE, 0)
        {
            mXDir = xDirc; mXDirPosEcc = xDircPosEcc; mXDirNegEcc = xDircNegEcc; mYDir=yDirc; mYDirPosEcc = yDircPosEcc; mYDirNegEcc = yDircNegEcc; mEccentricity = eccentricity; mBottomStoryId = bottomStory; mTopStoryId = topStory; mBaseShearCoeff = baseShearCoeff; mBuildingHeightExp = buildHeighExp; mEccOverwrites = eccOverwrites;
        }
        /// <summary>
        /// Registers the pattern, loads the existing table rows, appends this pattern's rows, then
        /// writes the table back with WriteToDatabase(true). Always returns true once the calls
        /// complete.
        /// </summary>
        internal override bool AddToModel(ETABSv1.cSapModel model, double SF)
        {
            base.AddToModel(model, SF);
            MappedSectionTable table = new MappedSectionTable(model);
            // Existing rows are loaded before any are appended, so the appended rows sit alongside
            // what the table already holds.
            table.LoadRowsFromDatabase();
            string topStoryName = mTopStoryId == 0 ? BuildingStory.GetTopStoryName(ProjectContext) : ProjectContext.ModelRegistry.Levels.getByID(mTopStoryId).Name;
            // A bottom story that BuildingStory.IsBaseStory reports as base is written as "Base",
            // the same as id 0.
            string bottomStoryName = mBottomStoryId == 0 || BuildingStory.IsBaseStory(ProjectContext, mBottomStoryId) ? "Base" : ProjectContext.ModelRegistry.Levels.getByID(mBottomStoryId).Name;
            if (mEccOverwrites.Count > 0)
            {
                for (int i = 0; i < mEccOverwrites.Count; i++)
                {
                    TableRow row = table.AddRow();
                    row[StringTable.Lookup(18481)] = Name;
                    // This column takes lookup 18501, the same string that every false flag below
                    // writes.
                    row[StringTable.Lookup(18508)] = StringTable.Lookup(18501);
                    SAPEccentricityOverride target = mEccOverwrites[i];
                    // The override's story is written as "Base" when it is the base story,
                    // otherwise as its level name. Its diaphragm id is resolved through
                    // Constraints.
                    row[StringTable.Lookup(18498)] = BuildingStory.IsBaseStory(ProjectContext, target.BuildingStory) ? "Base" : ProjectContext.ModelRegistry.Levels.getByID(target.BuildingStory).Name;
                    row[StringTable.Lookup(18520)] = ProjectContext.ModelRegistry.Constraints.getByID(target.Diaphragm).Name;
                    // Only the override length is multiplied by SF. The shared eccentricity ratio
                    // is written unscaled.
                    row[StringTable.Lookup(36202)] = (target.OverwriteLength * SF).ToString(ggBasic.ni);
                    // Shared parameters go only on the first override row. Example: three
                    // overrides give three rows, and only row 1 carries the direction flags, story
                    // range, coefficient and exponent.
                    if (i == 0)
                    {
                        row[StringTable.Lookup(35760)] = mXDir ? StringTable.Lookup(35823) : StringTable.Lookup(18501);
                        row[StringTable.Lookup(35909)] = mXDirPosEcc ? StringTable.Lookup(35823) : StringTable.Lookup(18501);
                        row[StringTable.Lookup(35931)] = mXDirNegEcc ? StringTable.Lookup(35823) : StringTable.Lookup(18501);
                        row[StringTable.Lookup(35952)] = mYDir ? StringTable.Lookup(35823) : StringTable.Lookup(18501);
                        row[StringTable.Lookup(35979)] = mYDirPosEcc ? StringTable.Lookup(35823) : StringTable.Lookup(18501);
                        row[StringTable.Lookup(36007)] = mYDirNegEcc ? StringTable.Lookup(35823) : StringTable.Lookup(18501);
                        row[StringTable.Lookup(36165)] = mEccentricity.ToString(ggBasic.ni);
                        row[StringTable.Lookup(36188)] = topStoryName;
                        row[StringTable.Lookup(36179)] = bottomStoryName;
                        row[StringTable.Lookup(36192)] = mBaseShearCoeff.ToString(ggBasic.ni);
                        row[StringTable.Lookup(36310)] = mBuildingHeightExp.ToString(ggBasic.ni);
                    }
                }
            }
            else
            {
                // With no overrides, a single row carries the same shared parameters as the first
                // override row would.
                TableRow row = table.AddRow();
                row[StringTable.Lookup(18481)] = Name;
                row[StringTable.Lookup(18508)] = StringTable.Lookup(18501);
                row[StringTable.Lookup(35760)] = mXDir ? StringTable.Lookup(35823) : StringTable.Lookup(18501);
                row[StringTable.Lookup(35909)] = mXDirPosEcc ? StringTable.Lookup(35823) : StringTable.Lookup(18501);
                row[StringTable.Lookup(35931)] = mXDirNegEcc ? StringTable.Lookup(35823) : StringTable.Lookup(18501);
                row[StringTable.Lookup(35952)] = mYDir ? StringTable.Lookup(35823) : StringTable.Lookup(18501);
                row[StringTable.Lookup(35979)] = mYDirPosEcc ? StringTable.Lookup(35823) : StringTable.Lookup(18501);
                row[StringTable.Lookup(36007)] = mYDirNegEcc ? StringTable.Lookup(35823) : StringTable.Lookup(18501);
                row[StringTable.Lookup(36165)] = mEccentricity.ToString(ggBasic.ni);
                row[StringTable.Lookup(36188)] = topStoryName;
                row[StringTable.Lookup(36179)] = bottomStoryName;
                row[StringTable.Lookup(36192)] = mBaseShearCoeff.ToString(ggBasic.ni);
                row[StringTable.Lookup(36310)] = mBuildingHeightExp.ToString(ggBasic.ni);
            }
            table.WriteToDatabase(true);
            return true;
        }
    }
    /// <summary>
    /// One story and diaphragm pair, both ids resolved through ModelRegistry, with a length that is
    /// multiplied by SF when exported.
    /// </summary>
    public class SAPEccentricityOverride
    {
        public int BuildingStory = 0;
        public int Diaphragm = 0;
        public double OverwriteLength = 0;
        public SAPEccentricityOverride() { }
        public SAPEccentricityOverride(int story, int diaphragm, double overwriteLength) { this.BuildingStory = story; Diaphragm = diaphragm; OverwriteLength = overwriteLength;  }
    }
    /// <summary>
    /// Holds ASCE 7-16 seismic inputs: period option, Ct choice, response factors, spectral values
    /// and site data.
    /// </summary>
    public class SAPLoadPatternAutoSeismicASCE716 : SAPLoadPattern
    {
        public enum CtType { Ct_0_28ft_x_0_8, Ct_0_16ft_x_0_9, Ct_0_03ft_x_0_75, Ct_0_02ft_x_0_75 };
        public enum PeriodFlag { Approximate, ProgramCalculated, UserDefined };
        public enum SiteClass { A, B, C, D, E, F };
        internal double Eccentricity = 0;
        internal CtType CtKind = CtType.Ct_0_28ft_x_0_8;
        internal double UserPeriod = 0;
        internal bool HasStoryZ = false;
        internal double TopZ = 0;
        internal double BottomZ = 0;
        internal double R=0, Omega=0, Cd=0, ImportanceFactor=0, Ss=0, S1=0, TransitionPeriod=0;
        internal bool GlobalX = true;
        internal bool UseEccentricity = true;
        internal PeriodFlag PeriodSetting = PeriodFlag.ProgramCalculated;
        internal SiteClass Site = SiteClass.A;
        internal double Fa = 0;
        internal double Fv = 0;


        public SAPLoadPatternAutoSeismicASCE716(int id, string name, bool globalX, double eccentricity, PeriodFlag period, CtType ctType
             , double userT, double topZ, double bottomZ, double r, double omega, double cd, double i, double ss, double s1, double tl, SiteClass site, double Fa, double Fv) : base(id, name, LOADTYPE.QUAKE, 0)
        {
            GlobalX = globalX;
            Eccentricity = eccentricity;
            PeriodSetting = period;
            CtKind = ctType;
            UserPeriod = userT;
            // HasStoryZ becomes true when either bound is a number, and both values are then
            // stored as given. Example: topZ=30 with bottomZ=NaN leaves HasStoryZ true and BottomZ
            // NaN. When both are NaN, TopZ and BottomZ stay 0.
            if (!double.IsNaN(topZ) || !double.IsNaN(bottomZ))
            {
                HasStoryZ = true;
                TopZ = topZ;
                BottomZ = bottomZ;
            }
            R = r;
            Omega = omega;
            Cd = cd;
            ImportanceFactor = i;
            Ss = ss;
            S1 = s1;
            Site = site;
            this.Fa = Fa;
            this.Fv = Fv;
            ImportanceFactor = i;
            TransitionPeriod = tl;
        }

        /// <summary>
        /// Returns false without calling the base, so this override adds nothing to the model.
        /// </summary>
        internal override bool AddToModel(ETABSv1.cSapModel model, double SF)
        {
            return false;
        }
    }
    /// <summary>
    /// Holds NBCC 2005 seismic inputs: structure type, period option, spectral accelerations, site
    /// factors and the Mv, Rd and Ro factors.
    /// </summary>
    public class SAPLoadPatternAutoSeismicNBCC2005 : SAPLoadPattern
    {
        public enum NBCC2005CtType { SteelMomentFrame, ConcreteMomentFrame, OtherMomentFrame, BracedFrame, ShearWall };
        public enum PeriodFlag { Code, ProgramCalculated, UserDefined };
        public enum SiteClass { A, B, C, D, E, F };
        /// <summary>
        /// The constructor never sets Label, so it stays "U1".
        /// </summary>
        internal string Label = "U1";
        internal bool XDir = true;
        internal double Eccentricity = 0;

        internal NBCC2005CtType StructureType = NBCC2005CtType.SteelMomentFrame;
        internal PeriodFlag PeriodMode = PeriodFlag.ProgramCalculated;
        internal double UserPeriod = 0;
        internal bool HasStoryZ = false;
        internal double TopZ = 0;
        internal double BottomZ = 0;
        internal double Pga = 0;
        internal double S02 = 0;
        internal double S05 = 0;
        internal double S1 = 0;
        internal double S2 = 0;
        internal SiteClass Site = SiteClass.A;
        internal double Fa = 0;
        internal double Fv = 0;
        internal double ImportanceFactor = 0;
        internal double Mv = 0;
        internal double Rd = 0;
        internal double Ro = 0;

        public SAPLoadPatternAutoSeismicNBCC2005(int id, string name, bool XDir, double eccentricity, NBCC2005CtType structure, PeriodFlag period, double userT
             , double topZ, double bottomZ, double pga, double S02, double s05, double s1, double s2, SiteClass site, double Fa, double Fv, double I, double Mv, double Rd, double Ro) : base(id, name, LOADTYPE.QUAKE, 0)
        {
            this.XDir = XDir;
            Eccentricity = eccentricity;
            StructureType = structure;
            PeriodMode = period;
            UserPeriod = userT;
            // Follows the same rule as the ASCE 7-16 class: one non-NaN bound sets HasStoryZ and
            // stores both bounds.
            if (!double.IsNaN(topZ) || !double.IsNaN(bottomZ))
            {
                HasStoryZ = true;
                TopZ = topZ;
                BottomZ = bottomZ;
            }
            Pga = pga;
            this.S02 = S02;
            S05 = s05;
            S1 = s1;
            S2 = s2;
            Site = site;
            this.Fa = Fa;
            this.Fv = Fv;
            ImportanceFactor = I;
            this.Mv = Mv;
            this.Rd = Rd;
            this.Ro = Ro;
        }
        /// <summary>
        /// Returns false without calling the base, so this override adds nothing to the model.
        /// </summary>
        internal override bool AddToModel(ETABSv1.cSapModel model, double SF)
        {
            return false;
        }
    }
    /// <summary>
    /// ASCE 7 wind pattern configured through properties after construction. Its AddToModel writes
    /// a single row into the case table.
    /// </summary>
    public class SAPLoadPatternAutoWindASCE7 : SAPLoadPattern
    {
        public enum Case { ALL, ONE, TWO, THREE, FOUR };
        public enum ExposureType { B, C, D };
        /// <summary>
        /// AddToModel maps these values to fixed English strings. ExtentsOfRigidDiaphragms is
        /// written as "Surface Objects".
        /// </summary>
        public enum SourceWindExposure { ExtentsOfRigidDiaphragms, AreaObjects, FrameObjects, AreaObjectsAndFrameObjects };
        public enum TerrainType { Open, Rough, User };
        private SourceWindExposure mSourceWindExposure = SourceWindExposure.ExtentsOfRigidDiaphragms;
        public SourceWindExposure ExposureFrom
        {
            get { return mSourceWindExposure; }
            set { mSourceWindExposure = value; }
        }
        public int mBottomStoryId = 0;
        public int mTopStoryId = 0;
        private double mDirAngle = 0;
        public double DirAngle
        {
            get { return mDirAngle; }
            set { mDirAngle = value; }
        }
        private double mCpw = 0.8;
        public double Cpw
        {
            get { return mCpw; }
            set { mCpw = value; }
        }
        private double mCpl = 0.5;
        public double Cpl
        {
            get { return mCpl; }
            set { mCpl = value; }
        }
        /// <summary>
        /// ASCECase is an int, not the Case enum. It defaults to 1, and 0 is exported as "All".
        /// </summary>
        private int mCase = 1;
        public int ASCECase
        {
            get { return mCase; }
            set { mCase = value; }
        }
        private double mTopZ = 0;
        public double TopZ
        {
            get { return mTopZ; }
            set { mTopZ = value; }
        }
        private double mBottomZ = 0;
        public double BottomZ
        {
            get { return mBottomZ; }
            set { mBottomZ = value; }
        }
        private double mGustFactor = 0.85;
        public double GustFactor
        {
            get { return mGustFactor; }
            set { mGustFactor = value; }
        }
        private double mCeWindward = 0;
        public double CeWindward
        {
            get { return mCeWindward; }
            set { mCeWindward = value; }
        }
        private double mCeLeeward = 0;
        public double CeLeeward
        {
            get { return mCeLeeward; }
            set { mCeLeeward = value; }
        }
        private TerrainType mExposureType = TerrainType.Rough;
        public TerrainType Terrain
        {
            get { return mExposureType; }
            set { mExposureType = value; }
        }
        private double me1 = 0.15;
        public double ExposureCoefficientOne
        {
            get { return me1; }
            set { me1 = value; }
        }
        private double me2 = 0.15;
        public double ExposureCoefficientTwo
        {
            get { return me2; }
            set { me2 = value; }
        }
        private double mWindSpeed = 85.0;
        public double WindSpeed
        {
            get { return mWindSpeed; }
            set { mWindSpeed = value; }
        }
        private double mGroundElevationFactor = 1.0;
        public double GroundElevationFactor
        {
            get { return mGroundElevationFactor; }
            set { mGroundElevationFactor = value; }
        }
        private double mKzt = 1.0;
        public double Kzt
        {
            get { return mKzt; }
            set { mKzt = value; }
        }
        private ExposureType mExposure = ExposureType.B;
        public ExposureType Exposure
        {
            get { return mExposure; }
            set { mExposure = value; }
        }
        private double mKd = 0.85;
        public double Kd
        {
            get { return mKd; }
            set { mKd = value; }
        }
        public double SolidGrossRatio = 0.2;
        private bool mUserExposure=false;
        public bool UserExposure
        {
            get { return mUserExposure; }
            set { mUserExposure = value; }
        }
        /// <summary>
        /// Leaves every property at its initial value. The caller sets story ids and coefficients
        /// before calling AddToModel.
        /// </summary>
        public SAPLoadPatternAutoWindASCE7(int id, string name) : base(id, name, LOADTYPE.WIND, 0) { }
        /// <summary>
        /// Registers the pattern, loads the case table, appends one row, writes the table back and
        /// returns true. The story names follow the same 0 and base rules as the seismic
        /// user-coefficient pattern.
        /// </summary>
        internal override bool AddToModel(ETABSv1.cSapModel model, double SF)
        {
            base.AddToModel(model, SF);
            MappedCaseTable table = new MappedCaseTable(model);
            table.LoadRowsFromDatabase();
            string topStoryName = mTopStoryId == 0 ? BuildingStory.GetTopStoryName(ProjectContext) : ProjectContext.ModelRegistry.Levels.getByID(mTopStoryId).Name;
            string bottomStoryName = mBottomStoryId == 0 || BuildingStory.IsBaseStory(ProjectContext, mBottomStoryId) ? "Base" : ProjectContext.ModelRegistry.Levels.getByID(mBottomStoryId).Name;
            // The row is built directly and added to table.Rows, rather than created through
            // AddRow.
            TableRow row = new TableRow(table);
            table.Rows.Add(row);
            row[StringTable.Lookup(21575)] = Name;
            row[StringTable.Lookup(21610)] = StringTable.Lookup(21603);
            string sType = "Surface Objects";
            if (ExposureFrom == SourceWindExposure.AreaObjects)
                sType = "Area Objects";
            else if (ExposureFrom == SourceWindExposure.FrameObjects)
                sType = "Frame Objects";
            else if (ExposureFrom == SourceWindExposure.AreaObjectsAndFrameObjects)
                sType = "Area Objects And Frame Objects";
            row[StringTable.Lookup(45459)] = sType;
            row[StringTable.Lookup(45519)] = topStoryName;
            row[StringTable.Lookup(44764)] = bottomStoryName;
            row[StringTable.Lookup(44755)] = StringTable.Lookup(21603);
            // The coefficient columns are filled when either Cpw or Cpl is a number. If both are
            // NaN the three columns are left unset.
            if (!double.IsNaN(Cpw) || !double.IsNaN(Cpl))
            {
                row[StringTable.Lookup(44779)] = StringTable.Lookup(44772);
                row[StringTable.Lookup(44768)] = Cpw.ToString(ggBasic.ni);
                row[StringTable.Lookup(44792)] = Cpl.ToString(ggBasic.ni);
            }
            // Example: ASCECase=2 writes "2", while ASCECase=0 writes "All".
            row[StringTable.Lookup(44784)] = ASCECase == 0 ? "All" : ASCECase.ToString();
            row[StringTable.Lookup(44828)] = ExposureCoefficientOne.ToString(ggBasic.ni);
            row[StringTable.Lookup(44825)] = ExposureCoefficientTwo.ToString(ggBasic.ni);
            row[StringTable.Lookup(44822)] = WindSpeed.ToString(ggBasic.ni);
            // Writes the enum member's name, for example "C", rather than a looked-up string.
            row[StringTable.Lookup(44844)] = Exposure.ToString();
            row[StringTable.Lookup(44836)] = GroundElevationFactor.ToString(ggBasic.ni);
            row[StringTable.Lookup(44856)] = Kzt.ToString(ggBasic.ni);
            row[StringTable.Lookup(44874)] = GustFactor.ToString(ggBasic.ni);
            row[StringTable.Lookup(44902)] = Kd.ToString(ggBasic.ni);
            row[StringTable.Lookup(44899)] = SolidGrossRatio.ToString(ggBasic.ni);
            row[StringTable.Lookup(44920)] = DirAngle.ToString(ggBasic.ni);
            // The true argument is passed straight to WriteToDatabase, the same as in the seismic
            // user-coefficient export.
            table.WriteToDatabase(true);
            return true;
        }
    }
}
