using System;
using Newtonsoft.Json;
using ETABSv1;
using ZenviNia.Structure.StructLoads;

namespace ZenviNia.Structure.SAP
{
   /// <summary>Auto wind load pattern calculated accordint to NBCC 2005</summary>
   /// <remarks>Open Exposure: q = ImportanceFactor * [1/2 p V2 * GustFactor * Ce]</remarks>
   /// <remarks>Rough Exposure: q = TopographicFactor * ImportanceFactor * [1/2 p V2 * GustFactor * Ce]</remarks>
   /// <remarks>V is the hourly wind pressure for the importance category corresponding to 1/10 probability of being exceeded once in any given year in NBCC2005.</remarks>    
   /// <remarks>Cpl is the leeward pressure coeffiecient of the structure for the specificed wind loading case.</remarks>    
   /// <remarks>Cpw is the windward pressure coeffiecient of the structure for the specificed wind loading case.</remarks>    
   /// <remarks>Ce is an exposure factor that accounts for change in wind pressure with height.</remarks>
   /// <remarks>GustFactor is the gust effect factor due to turbulence. Calculated based on table 4.1.7.1.H in NBCC2005.</remarks>
   /// <remarks>ImportanceFactor Iw is a factor to calculated the reduced probability of wind occuring.</remarks>  
   /// <remarks>Topographic factor is a multiplier relative to the open terrain due to local topographic effects of structure, typically taken as 1.</remarks>  
   public class SAPLoadPatternAutoWindNBCC : SAPLoadPattern
   {
      /// <summary>Version of NBCC related to wind loading</summary>    
      public enum Version { NBCC2005, NBCC2010, NBCC2015}

      /// <summary>
      /// Case ALL is the default and is listed after the four numbered NBCC exposure cases.
      /// </summary>
      public enum Case { ONE, TWO, THREE, FOUR, ALL }
      public enum TerrainType { Open, Rough, User }

      /// <summary>
      /// Set only by the constructor here; the shown code never writes it to the model.
      /// </summary>
      internal Version CodeVersion;
      /// <summary>If set to true only the exposure in the direction of the wind will be considered</summary>
      public bool ExposureFromAreaElements { get { return mExposedOnly; } set { mExposedOnly = value; } }
      /// <summary>
      /// Defaults to true, so only the exposure in the wind direction is considered unless a caller
      /// clears it.
      /// </summary>
      private bool mExposedOnly = true;
      /// <summary>Angle in ° relative to the main model's axes of the wind direction. 0° win wind along the X axe of the model.</summary>
      public double DirAngle { get { return mWindAngle; } set { mWindAngle = value; } }
      private double mWindAngle;

      /// <summary>Windward pressure coefficient, if negative, suction.</summary>
      public double Cpw { get { return mCpWindward; } set { mCpWindward = value; } }
      /// <summary>Leeward pressure coefficient, if negative, suction.</summary>
      public double Cpl { get { return mCpLeeward; } set { mCpLeeward = value; } }
      private double mCpWindward, mCpLeeward;
      /// <summary>Wall top elevation, anything above is considered roof.</summary>
      /// <remarks>You need to provide both Top and Bottom elevations to differenciate wall and roof</remarks>
      public double TopZ { get { return mTopZ; } set { mTopZ = value; } }
      /// <summary>Wall bottom elevation, anything below is not considered.</summary>
      /// <remarks>You need to provide both Top and Bottom elevations to differenciate wall and roof</remarks>
      public double BottomZ { get { return mBottomZ; } set { mBottomZ = value; } }
      private double mTopZ, mBottomZ;

      /// <summary>Base pressure.</summary>
      /// <remarks>q = IW*Wind, where Iw is the importance factor, and Wind is the base wind pressure (kN/m2) for a return period of 1in10 years.</remarks>
      public double VelocityPressure { get { return mq; } set { mq = value; } }
      /// <summary>Gust factor</summary>
      public double GustFactor { get { return mGustFactor; } set { mGustFactor = value; } }
      /// <summary>Importance factor Iw.</summary>
      public double ImportanceFactor { get { return mImportanceFactor; } set { mImportanceFactor = value; } }
      /// <summary>Windward exposure factor</summary>
      public double CeWindward { get { return mCeWindward; } set { mCeWindward = value; } }
      /// <summary>Leeward exposure factor</summary>
      public double CeLeeward { get { return mCeLeeward; } set { mCeLeeward = value; } }
      private double mq, mGustFactor, mImportanceFactor, mCeWindward, mCeLeeward;
      /// <summary>Indicate that there is a combination of open an rough exposure</summary>
      /// <remarks>Only set to true if you understand the implications</remarks>
      public bool UserExposure { get { return mUserExposure; } set { mUserExposure = value; } }
      /// <summary>Terrain type, open or rough</summary>
      public TerrainType Terrain { get { return mTerrain; } set { mTerrain = value; } }
      /// <summary>NBCC case describing the extent of exposure due to topography.</summary>
      /// <remarks>Case ONE: Open with zero or low rise structures – at least 180 meters from the coast.</remarks>
      /// <remarks> Case TWO: Open with low rise structures - must be within 90 meters from the coastline.</remarks>
      /// <remarks> Case THREE: Lined with hills, escarpments, or cliffs – 2 or more times building height.</remarks>
      /// <remarks> Case FOUR: Enclosed by a built up area not less than 900 meters or by many closely spaced obstructions.</remarks>
      public Case NBCCCase { get { return mNBCCCase; } set { mNBCCCase = value; } }
      /// <summary>Ground slope factor</summary>
      /// <remarks>e1 is the largest segment of the ground slope upwind of the structure relative to CaseThreer or Case Four.</remarks>
      public double ExposureCoefficientA { get { return me1; } set { me1 = value; } }
      /// <summary>ground slope factor</summary>
      /// <remarks>e2 is the largest segment of the ground slope downwind of the structure.</remarks>
      public double ExposureCoefficientB { get { return me2; } set { me2 = value; } }
      /// <summary>TopographicFactor of the terrain.</summary>
      /// <remarks>Only applicable in rough terrain and for CaseThreeand CaseFour.</remarks>
      public double TopographicFactor { get { return mTopographicMultiplier; } set { mTopographicMultiplier = value; } }
      /// <summary>
      /// Defaults to rough terrain, case ALL and a topographic factor of 1, so an untouched pattern
      /// carries no topographic increase.
      /// </summary>
      private TerrainType mTerrain = TerrainType.Rough;
      private Case mNBCCCase = Case.ALL;
      /// <summary>
      /// e1 and e2 both default to 0.15.
      /// </summary>
      private double me1 = 0.15, me2 = 0.15, mTopographicMultiplier = 1;
      private bool mUserExposure = false;

      /// <summary>
      /// Created as a WIND pattern with a self-weight multiplier of 0.
      /// </summary>
      public SAPLoadPatternAutoWindNBCC(int id, string name, Version version) : base(id, name, LOADTYPE.WIND, 0)
      {
         CodeVersion = version;
      }
      /// <summary>
      /// Only the base pattern is added; none of the wind parameters above are written to any
      /// table.
      /// </summary>
      internal override bool AddToModel(ETABSv1.cSapModel model, double custodian)
      {
         base.AddToModel(model, custodian);
         // Returns false even after the base pattern is added, so callers cannot use the result to
         // tell whether the pattern now exists in the model.
         return false;
      }
   }  
}
