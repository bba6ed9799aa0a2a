using System;
using Newtonsoft.Json;
using ETABSv1;

namespace ZenviNia.Structure.SAP
{
   /// <summary>Auto seismic load pattern calculated according to UBC 97</summary>
   public class SAPLoadPatternAutoSeismicUBC : SAPLoadPattern
   {
      /// <summary>Version of the code this load pattern is based on</summary>
      public enum Version { UBC_97 }
      /// <summary>Site Class</summary>
      public enum SoilProfileType { SA, SB, SC, SD, SE }
      /// <summary>Seismic Source Type</summary>
      public enum SourceType { A, B, C }
      /// <summary>Fundamental period parameter in program</summary>
      /// <remarks>Per 12.8.9, if Approximate = 0.1 N where N is number of storeys</remarks>    
      /// <remarks>Per 12.8.2.1, if Program Calculated will use Rayleigh method to calculate</remarks>    
      /// <remarks>Per 12.8.2.1, if  User_Defined then user input period is applied to both directions.</remarks>    
      public enum PeriodFlag { Approximate, Program_Calculated, User_Defined }

      /// <summary>
      /// Stored from the constructor but not written to the table.
      /// </summary>
      internal Version CodeVersion;

      /// <summary>Bottom of storey of seismic load to be applied.</summary>
      /// <remarks>Set to zero to have programm decide which is the bottom of service</remarks>    
      public int mBottomStoryId;
      /// <summary>Top of storey of seismic load to be applied.</summary>
      /// <remarks>Set to zero to have programm decide which is the top of service</remarks>    
      public int mTopStoryId;

      /// <summary>User input Fundamental Period where PeriodFlag == PeriodFlag.User_Defined</summary>
      /// <remarks>0 means User is not input</remarks>   
      public double mUserT;

      /// <summary>Flag to indicate whether to use user input storey estimate or model elevations for base and top stories in the event that BaseStory and TopStory are not specified.</summary>
      /// <remarks>false indicates to use input estimates of Elevation and Height to calculate these values. true indicates to use the bottom and top of service elevations of the model.</remarks>        
      public bool mUserZ;
      /// <summary>Input parameter of height of building to the top of the seismic resisting system (e.g. roof elevation)</summary>
      /// <remarks>Only applicable where StoryParameters::mUserZ is true</remarks>   
      public double mTopZ;
      /// <summary>Input parameter of elevation of the bottom of the seismic resisting system (e.g. ground elevation)</summary>
      /// <remarks>Only applicable where StoryParameters::mUserZ is true</remarks>   
      public double mBottomZ;

      /// <summary>Soil Profile Type</summary>
      public SoilProfileType mSoilProfileType;
      /// <summary>Seismic Source Type</summary>
      public SourceType mSourceType;
      /// <summary>Closest distance to known seismic source.</summary>
      /// <remarks>km</remarks>
      public double mDistanceToSource;
      /// <summary>Seismic Coefficient, Table 16 A UBC 97, depending on Source Type and Distance to Source</summary>
      public double mNa;
      /// <summary>Seismic Coefficient, Table 16 R UBC 97, depending on Source Type and Distance to Source</summary>
      public double mNv;

      /// <summary>
      /// All load directions and both eccentricity signs are enabled by default.
      /// </summary>
      public bool mXDir = true, mYDir = true, mXDirPosEcc = true, mXDirNegEcc = true, mYDirPosEcc = true, mYDirNegEcc = true;
      public double mEccentricity = 0.1;
      /// <summary>
      /// The constructor always overwrites this default.
      /// </summary>
      internal PeriodFlag PeriodMode = PeriodFlag.Program_Calculated;

      /// <summary>Ct for calculating period</summary>
      /// <remarks>Table 30-A UBC 97.</remarks> 
      public double mCT = 0.035;
      /// <summary>Structure Response modification factor</summary>
      /// <remarks>Table 16 N UBC 97.</remarks> 
      public double mR = 1.3;
      /// <summary>Indicatate whether to take the Seismic Zone Factor as per code</summary>
      /// <remarks>False for user input factor for mCa and mCv. <see cref="mSeismicZoneFactor"/></remarks> 
      public bool mSeismicCoeffFlagPerCode = true;
      /// <summary>Seismic zone factor</summary>
      /// <remarks>Table 16 Q UBC 97.</remarks> 
      public double mSeismicZoneFactor = 0.04;
      /// <summary>Seismic tributary factor</summary>
      /// <see cref="mSeismicZoneFactor"/> 
      /// <remarks>Used only in #mSeismicCoeffFlagPerCode = false.</remarks> 
      public double mCa = 0.09;
      /// <summary>Seismic tributary factor</summary>
      /// <see cref="mSeismicZoneFactor"/> 
      /// <remarks>Used only in #mSeismicCoeffFlagPerCode = false.</remarks> 
      public double mCv = 0.13;
      /// <summary>Near source factor flag</summary>
      /// <remarks>Used to indicate whether to use Table 16 R UBC 97.</remarks>       
      public bool mNearSourceFlagPerCode = true;
      /// <summary>Seismic importance factor</summary>
      public double mImportance = 1;

      /// <summary>
      /// Created as a QUAKE pattern with a self-weight multiplier of 0; the source type and
      /// distance keep their defaults unless set, and the constructor does not take them.
      /// </summary>
      public SAPLoadPatternAutoSeismicUBC(int id, string name, Version version, SoilProfileType soilProfile, PeriodFlag period) : base(id, name, LOADTYPE.QUAKE, 0)
      {
         CodeVersion = version;
         PeriodMode = period;
         mSoilProfileType = soilProfile;
      }
      /// <summary>
      /// Writes one UBC parameter row into the auto seismic table and saves it.
      /// </summary>
      internal override bool AddToModel(ETABSv1.cSapModel model, double custodian)
      {
         base.AddToModel(model, custodian);
         MappedAreaTable aw = new MappedAreaTable(model);
         aw.LoadRowsFromDatabase();
         // A bottom id of 0 or the base story gives "Base"; any other id must resolve to a story.
         string end = mBottomStoryId == 0 || BuildingStory.IsBaseStory(ProjectContext, mBottomStoryId) ? "Base" : ProjectContext.ModelRegistry.Levels.getByID(mBottomStoryId).Name;
         string topStory = mTopStoryId == 0 ? BuildingStory.GetTopStoryName(ProjectContext) : ProjectContext.ModelRegistry.Levels.getByID(mTopStoryId).Name;
         TableRow param = new TableRow(aw);
         aw.Rows.Add(param);
         param["LPNAME"] = Name;
         param[StringTable.Lookup(21867)] = "NO";
         param["DIR"] = mXDir ? "YES" : "NO";
         param["XPOSDIR"] = mXDirPosEcc ? "YES" : "NO"; 
         param["XNEGDIR"] = mXDirNegEcc ? "YES" : "NO";
         param["YDIR"] = mYDir ? "YES" : "NO"; 
         param["YPOSDIR"] = mYDirPosEcc ? "YES" : "NO"; 
         param["YNEGDIR"] = mYDirNegEcc ? "YES" : "NO"; 
         param["ECC"] = mEccentricity.ToString(ggBasic.ni);
         param["STORY_TOP"] = topStory;
         param["STORY_BOT"] = end;
         param["PERIOD_TYPE"] = PeriodMode.ToString().Replace('_', ' ');
         param["CT"] = mCT.ToString(ggBasic.ni);
         // Empty unless the period mode is User_Defined.
         param["USER_PERIOD"] = PeriodMode == PeriodFlag.User_Defined ? mUserT.ToString(ggBasic.ni) : "";
         param["SEISMC_COEFF"] = mSeismicCoeffFlagPerCode ? "YES" : "NO";
         // In per-code mode the soil type and zone factor are written, and the zone factor also
         // fills the CA and CV columns, so mCa and mCv are not written.
         if(mSeismicCoeffFlagPerCode)
         {
            param["SOIL"] = mSoilProfileType.ToString();
            param["Z"] = mSeismicZoneFactor.ToString(ggBasic.ni);
            param[StringTable.Lookup(22033)] = mSeismicZoneFactor.ToString(ggBasic.ni);
            param["CA"] = mSeismicZoneFactor.ToString(ggBasic.ni);
            param["CV"] = mSeismicZoneFactor.ToString(ggBasic.ni);
         }
         else
         {
            // In user mode only CA and CV are written, and SOIL and Z are left out.
            param["CA"] = mCa.ToString(ggBasic.ni);
            param["CV"] = mCv.ToString(ggBasic.ni);
         }
         // Near-source inputs are written in both modes; NFACTOR selects which of them the table
         // uses.
         param["NFACTOR"] = mNearSourceFlagPerCode ? "YES" : "NO";
         param["SRCTYPE"] = mSourceType.ToString();
         param["SDIST"] = mDistanceToSource.ToString(ggBasic.ni);
         param["MANUAL_NA"] = mNa.ToString(ggBasic.ni); ;
         param["MANUAL_NV"] = mNv.ToString(ggBasic.ni);
         param["I"] = mImportance.ToString(ggBasic.ni);
         param["RWX"] = mR.ToString(ggBasic.ni);
         // The write result is ignored and the method always returns true.
         aw.WriteToDatabase(true);
         return true;
      }
   }
}
