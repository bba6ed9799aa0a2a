using System;
using Newtonsoft.Json;
using ETABSv1;

namespace ZenviNia.Structure.SAP
{
   /// <summary>Auto seismic load pattern calculated according to AS 1170</summary>
   public class SAPLoadPatternAutoSeismicAS1170 : SAPLoadPattern
   {
      /// <summary>
      /// Single version value; the constructor takes no version, so CodeVersion keeps its default.
      /// </summary>
      public enum Version { AS1170_2007 }
      /// <summary>Site class conforming to 19.3.2 in AS 1170</summary>
      public enum SiteClass { A, B, C, D, E }
      /// <summary>Fundamental period parameter in program</summary>
      /// <remarks>Per 19.2.2, if Approximate period zero (in seconds) will be applied.</remarks>    
      /// <remarks>Per 19.2.2, if Program Calculated will use Rayleigh method to calculate</remarks>    
      /// <remarks>Per 19.2.2, if  User_Defined then user input period is applied to both directions.</remarks>    
      public enum PeriodFlag { Approximate, Program_Calculated, User_Defined }

      internal Version CodeVersion;

      /// <summary>Bottom of storey of seismic load to be applied.</summary>
      /// <remarks>Set to zero to have programm decide which is the bottom of service</remarks>    
      public int mBottomStoryId;
      /// <summary>Top of storey of seismic load to be applied.</summary>
      /// <remarks>Set to zero to have programm decide which is the top of service</remarks>    
      public int mTopStoryId;

      /// <summary>Period factor</summary>
      public double PeriodFactor;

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

      /// <summary>
      /// All directions and both eccentricity signs are on by default, so every case is generated
      /// unless switched off.
      /// </summary>
      public bool mXDir = true, mYDir = true, mXDirPosEcc = true, mXDirNegEcc = true, mYDirPosEcc = true, mYDirNegEcc = true;
      /// <summary>
      /// Ratio written to ECC as text, e.g. 0.1 is written as "0.1".
      /// </summary>
      public double mEccentricity = 0.1;
      internal PeriodFlag PeriodMode = PeriodFlag.Program_Calculated;

      /// <summary>Probability factor</summary>
      public double ProbabilityFactor = 1.3;
      /// <summary>Hazard factor</summary>
      public double Z = 0.4;
      /// <summary>Structural performance factor</summary>
      public double Sp = 0.7;
      /// <summary>Ductility factor</summary>
      public double DuctilityFactor = 3;

      /// <summary>
      /// Created as a QUAKE pattern with a self-weight multiplier of 0; PeriodFactor, hazard values
      /// and story limits must be set before AddToModel.
      /// </summary>
      public SAPLoadPatternAutoSeismicAS1170(int id, string name, SiteClass siteclass, PeriodFlag period) : base(id, name, LOADTYPE.QUAKE, 0)
      {
         PeriodMode = period;
         Site = siteclass;
      }
      /// <summary>
      /// Adds the base pattern, then writes one parameter row for it into the auto seismic table
      /// and saves the table.
      /// </summary>
      internal override bool AddToModel(ETABSv1.cSapModel model, double custodian)
      {
         base.AddToModel(model, custodian);
         MappedGroupTable aw = new MappedGroupTable(model);
         // Existing rows are loaded first so that the write keeps them alongside the new row.
         aw.LoadRowsFromDatabase();
         // A bottom id of 0, or one that is the base story, maps to "Base"; any other id must
         // exist in the story list, or the Name lookup fails.
         string end = mBottomStoryId == 0 || BuildingStory.IsBaseStory(ProjectContext, mBottomStoryId) ? "Base" : ProjectContext.ModelRegistry.Levels.getByID(mBottomStoryId).Name;
         // A top id of 0 takes the model's top story; a nonzero id must exist.
         string topStory = mTopStoryId == 0 ? BuildingStory.GetTopStoryName(ProjectContext) : ProjectContext.ModelRegistry.Levels.getByID(mTopStoryId).Name;
         TableRow param = new TableRow(aw);
         // The row is added before its cells are filled; it is written only when WriteToDatabase
         // runs.
         aw.Rows.Add(param);
         param["LPNAME"] = Name;
         param[StringTable.Lookup(21585)] = "NO";
         param["DIR"] = mXDir ? "YES" : "NO";
         param["XPOSDIR"] = mXDirPosEcc ? "YES" : "NO"; 
         param["XNEGDIR"] = mXDirNegEcc ? "YES" : "NO";
         param["YDIR"] = mYDir ? "YES" : "NO"; 
         param["YPOSDIR"] = mYDirPosEcc ? "YES" : "NO"; 
         param["YNEGDIR"] = mYDirNegEcc ? "YES" : "NO"; 
         param["ECC"] = mEccentricity.ToString(ggBasic.ni);
         param["STORY_TOP"] = topStory;
         param["STORY_BOT"] = end;
         // Enum names become table text by replacing underscores with spaces, e.g. User_Defined
         // becomes "User Defined".
         param["PERIOD_TYPE"] = PeriodMode.ToString().Replace('_', ' ');
         // Written even when the period mode is not approximate.
         param["KT"] = PeriodFactor.ToString(ggBasic.ni);
         // Unlike the NZS and UBC patterns, the user period is written whatever the period mode,
         // so 0 is sent when it is unset.
         param["USER_PERIOD"] = mUserT.ToString(ggBasic.ni);
         param["SITE_CLASS"] = Site.ToString();
         param["KP"] = ProbabilityFactor.ToString(ggBasic.ni);
         param["Z"] = Z.ToString(ggBasic.ni);
         param["SP"] = Sp.ToString(ggBasic.ni);
         param["DUCT_FACTOR"] = DuctilityFactor.ToString(ggBasic.ni);
         // Returns true without checking the result of the write.
         aw.WriteToDatabase(true);
         return true;
      }
   }
}
