using System;
using Newtonsoft.Json;
using ETABSv1;

namespace ZenviNia.Structure.SAP
{
   /// <summary>Auto seismic load pattern calculated according to NZS 1170</summary>
   public class SAPLoadPatternAutoSeismicNZ1170 : SAPLoadPattern
   {
      /// <summary>Version of the code this load pattern is based on</summary>
      public enum Version { NZ1170_2004}

      /// <summary>Site Class</summary>
      public enum SiteClass { A, B, C, D, E }

      /// <summary>
      /// Set from the constructor argument but not written to the table.
      /// </summary>
      internal Version CodeVersion;

      /// <summary>Bottom of storey of seismic load to be applied.</summary>
      /// <remarks>Set to zero to have programm decide which is the bottom of service</remarks>    
      public int mBottomStoryId;
      /// <summary>Top of storey of seismic load to be applied.</summary>
      /// <remarks>Set to zero to have programm decide which is the top of service</remarks>    
      public int mTopStoryId;

      /// <summary>Fundamental period parameter in program</summary>
      /// <remarks>Per 12.8.9, if Approximate = 0.1 N where N is number of storeys</remarks>    
      /// <remarks>Per 12.8.2.1, if Program Calculated will use Rayleigh method to calculate</remarks>    
      /// <remarks>Per 12.8.2.1, if  User_Defined then user input period is applied to both directions.</remarks>    
      public enum PeriodFlag { Approximate, Program_Calculated, User_Defined }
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

      /// <summary>Site Class</summary>
      internal SiteClass Site;

      public bool mXDir = true, mYDir = true, mXDirPosEcc = true, mXDirNegEcc = true, mYDirPosEcc = true, mYDirNegEcc = true;
      public double mEccentricity = 0.1;
      /// <summary>
      /// The constructor always overwrites this default.
      /// </summary>
      internal PeriodFlag PeriodMode = PeriodFlag.Program_Calculated;

      /// <summary>Zone factor</summary>
      /// <remarks>S_P in 4.4.2 of NZS 1170.5. 0.4 for Christchurch.</remarks>    
      public double mZ = 0.4;
      /// <summary>Return period factor</summary>
      /// <remarks>R_mu in appendix table A1 of NZS 1170.5. 1.0 for Christchurch</remarks>    
      public double mR = 1.3;
      /// <summary>Distance from nearest fault</summary>
      public double mDistance = 20;
      /// <summary>Spectral shape factor</summary>
      /// <remarks>C_h(T) in 4.4.4 of NZS 1170.5.</remarks>    
      public double mSp = 0.7;
      /// <summary>Ductility factor</summary>
      /// <remarks>\mu in 4.4.2 (1) of NZS 1170.5.</remarks>    
      public double mDuctilityFactor = 3;

      /// <summary>
      /// Created as a QUAKE pattern with a self-weight multiplier of 0.
      /// </summary>
      public SAPLoadPatternAutoSeismicNZ1170(int id, string name, Version version, SiteClass siteclass, PeriodFlag period) : base(id, name, LOADTYPE.QUAKE, 0)
      {
         CodeVersion = version;
         PeriodMode = period;
         Site = siteclass;
      }
      /// <summary>
      /// Same flow as the AS 1170 pattern, with NZS-specific columns and a different table type.
      /// </summary>
      internal override bool AddToModel(ETABSv1.cSapModel model, double custodian)
      {
         base.AddToModel(model, custodian);
         MappedSpringTable aw = new MappedSpringTable(model);
         // Loads existing rows so that saving keeps them.
         aw.LoadRowsFromDatabase();
         // A bottom id of 0 or the base story gives "Base"; any other id must resolve to a story.
         string end = mBottomStoryId == 0 || BuildingStory.IsBaseStory(ProjectContext, mBottomStoryId) ? "Base" : ProjectContext.ModelRegistry.Levels.getByID(mBottomStoryId).Name;
         string topStory = mTopStoryId == 0 ? BuildingStory.GetTopStoryName(ProjectContext) : ProjectContext.ModelRegistry.Levels.getByID(mTopStoryId).Name;
         TableRow param = new TableRow(aw);
         aw.Rows.Add(param);
         param["LPNAME"] = Name;
         param[StringTable.Lookup(21783)] = "NO";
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
         // The user period is sent only in User_Defined mode and is left empty otherwise, so a
         // stale mUserT is not used.
         param[StringTable.Lookup(22090)] = PeriodMode == PeriodFlag.User_Defined ? mUserT.ToString(ggBasic.ni) : "";
         param["SITE_CLASS"] = Site.ToString();
         param["Z"] = mZ.ToString(ggBasic.ni);
         // mR is written to the return period column Rmu.
         param["Rmu"] = mR.ToString(ggBasic.ni);
         param["NF_DISTANCE"] = mDistance.ToString(ggBasic.ni);
         // mSp is written to the Sp column.
         param["Sp"] = mSp.ToString(ggBasic.ni);
         param["DUCT_FACTOR"] = mDuctilityFactor.ToString(ggBasic.ni);
         // Writes the table and reports success regardless of the outcome.
         aw.WriteToDatabase(true);
         return true;
      }
   }
}
