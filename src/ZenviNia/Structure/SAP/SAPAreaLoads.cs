/*
 * Turns stored area loads into calls on the ETABSv1 model and into IFC structural activities. Each
 * load looks up its target area, and the load pattern's name, in ProjectContext.ModelRegistry by
 * integer id, and it stops early when the area is null. A uniform load set holds pattern/value
 * pairs. An assignment links one set to one area, and on IFC export it adds one activity per pair,
 * reusing each pair's cached planar force for the same database.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using ETABSv1;
using ZenviNia.Ifc;

internal class AreaTemperatureLoad : ZenviNia.Structure.StructLoads.StructLoad
{
   internal int mID;
   internal bool mGradient = false;
   internal AreaTemperatureLoad(int id, int appliedTo, double load, bool gradient) : base(appliedTo, id, load)
   {
      // The area lookup in AddToModel uses mID, which holds appliedTo, not id.
      mID = appliedTo;
      mGradient = gradient;
   }
   internal override bool AddToModel(ETABSv1.cSapModel model, double lengthFactor, double scale)
   {
      ZenviNia.Structure.SAP.SAPArea area = ProjectContext.ModelRegistry.Areas[mID];
      if (area == null)
         return false;
      // The type code is 3 for a gradient and 1 otherwise. mLoad is sent as stored, without
      // lengthFactor or scale.
      model.AreaObj.SetLoadTemperature(area.Name, ProjectContext.ModelRegistry.LoadPatterns[mCaseId].Name, (mGradient ? 3 : 1), mLoad, "", false, ZenviNia.Structure.StructObj.DefaultItemType);
      return true;
   }
}

namespace ZenviNia.Structure.SAP
{
   public class SAPLoadAreaUniform : StructLoads.StructLoad2DFace
   {
      internal SAPLoadAreaUniform(int id, int appliedTo, double load, StructLoads.AxisReference axisRef, bool projected, AXIS dir) : base(id, appliedTo, axisRef, projected, dir, load)
      { }
      internal override bool AddToModel(ETABSv1.cSapModel model, double lengthFactor, double scale)
      {
         SAPArea area = ProjectContext.ModelRegistry.Areas[mAppliedTo];
         if (area == null)
            return false;
         // This is a per-area value, so it is divided by lengthFactor twice; for example, mLoad 2,
         // scale 1 and lengthFactor 1000 give 2 / 1000 / 1000 = 0.000002.
         double val = mLoad * scale / lengthFactor / lengthFactor;
         int direction;
         // Non-local references keep the "Global" system string and use codes 4 to 6, or 7 to 9
         // when projected; for example, a projected Y load sends 8.
         string direct = "Global";
         // The LOCAL axis reference maps to codes 1 to 3, sent with the "Local" system string.
         if (mAxisRef == StructLoads.AxisReference.LOCAL)
         {
            direction = (mDirection == DIRECTION.X ? 1 : (mDirection == DIRECTION.Y ? 2 : 3));
            direct = "Local";
         }
         else if (mProjected)
            direction = (mDirection == DIRECTION.X ? 7 : (mDirection == DIRECTION.Y ? 8 : 9));
         else
            direction = (mDirection == DIRECTION.X ? 4 : (mDirection == DIRECTION.Y ? 5 : 6));
         model.AreaObj.SetLoadUniform(area.Name, ProjectContext.ModelRegistry.LoadPatterns[mCaseId].Name, val, direction, false, direct, StructObj.DefaultItemType);
         return true;
      }
      internal override void ApplyToIfcModel(IfcStructuralAnalysisModel model, IfcStructuralLoadCase lc)
      {
         SAPArea area = ProjectContext.ModelRegistry.Areas[mAppliedTo];
         if (area == null)
            return;
         IfcStructuralSurfaceMember member = area.mIfcStructuralMember as IfcStructuralSurfaceMember;
         if (member == null)
            return;
         IfcStructuralLoadPlanarForce slp = new IfcStructuralLoadPlanarForce(model.Database) { Name = Name };
         // Only the component along mDirection is set, using the unscaled mLoad.
         if (mDirection == DIRECTION.X)
            slp.PlanarForceX = mLoad;
         else if (mDirection == DIRECTION.Y)
            slp.PlanarForceY = mLoad;
         else if (mDirection == DIRECTION.Z)
            slp.PlanarForceZ = mLoad;
         // The global flag is true for every axis reference except LOCAL.
         lc.addStructuralActivity(Name, new List<IfcStructuralSurfaceMember>() { member }, slp, !(mAxisRef == StructLoads.AxisReference.LOCAL), mProjected, new List<int>());
      }
   }
   /// <summary>
   /// A named group of load-pattern ids, each paired with a uniform value, for assigning to areas
   /// as a unit.
   /// </summary>
   public class SAPUniformLoadSet : StructObj
   {
      public class PatternAndLoad
      {
         private int mLoadPattern = 0;
         private double mLoad = 0;
         private string mName = "";
         private IfcStructuralLoadPlanarForce mSP = null;
         public PatternAndLoad(int caseID, double load, string name)
         {
            mLoadPattern = caseID;
            mLoad = load;
            mName = name;
         }
         internal IfcStructuralLoadPlanarForce GetPlanarForce(DatabaseIfc db)
         {
            // The force is rebuilt only when there is none yet or the database id differs. Changes
            // to LoadValue or LoadName after it is built are not picked up for the same database.
            if (mSP == null || mSP.Database.Id != db.Id)
            {
               mSP = new IfcStructuralLoadPlanarForce(db)
               {
                  Name = mName
               };
               // The stored value is negated; for example, a load of 5 gives PlanarForceZ = -5.
               mSP.PlanarForceZ = -mLoad;
            }
            return mSP;
         }
         internal int LoadPatternIndex
         {
            get { return mLoadPattern; }
            set { mLoadPattern = value; }
         }
         internal double LoadValue { get { return mLoad; } set { mLoad = value;} }
         internal string LoadName { get { return mName; } set { mName = value; } }
      }
      public List<PatternAndLoad> PatternValues = new List<PatternAndLoad>();
      public SAPUniformLoadSet() : base() { }
      public SAPUniformLoadSet(int id, string name, int caseID, double load) : base(id, name)
      {
         // This constructor starts the set with a single pair whose name is empty.
         PatternValues.Add(new PatternAndLoad(caseID, load, ""));
      }
   }
   public class SAPUniformLoadSetAssign : StructLoads.StructLoad
   {
      public int mLoadSet;
      /// <summary>
      /// The base constructor takes no arguments here, so only the set id and the area id are
      /// filled in.
      /// </summary>
      public SAPUniformLoadSetAssign(int loadSet, int areaElem)
      {
         mLoadSet = loadSet;
         mAppliedTo = areaElem;
      }
      internal override void ApplyToIfcModel(IfcStructuralAnalysisModel model, IfcStructuralLoadCase lc)
      {
         SAPArea area = ProjectContext.ModelRegistry.Areas[mAppliedTo];
         if (area == null)
            return;
         IfcStructuralSurfaceMember member = area.mIfcStructuralMember as IfcStructuralSurfaceMember;
         if (member == null)
            return;
         // A set id missing from the registry ends the export for this area without adding
         // anything.
         SAPUniformLoadSet sls = ProjectContext.ModelRegistry.UniformLoadSets[mLoadSet];
         if (sls == null)
            return;
         foreach (var pav in sls.PatternValues)
         {
            // Each pair is resolved to its own pattern, so one assignment can add loads under
            // several patterns.
            SAPLoadPattern p = ProjectContext.ModelRegistry.LoadPatterns[pav.LoadPatternIndex];
            IfcStructuralLoadPlanarForce fe = pav.GetPlanarForce(model.Database);
            // The activity goes to that pattern's mLoadGroup, not to lc, and always as global and
            // not projected.
            p.mLoadGroup.addStructuralActivity(Name, new List<IfcStructuralSurfaceMember>() { member }, fe, true, false, new List<int>());
         }
      }
   }
}
