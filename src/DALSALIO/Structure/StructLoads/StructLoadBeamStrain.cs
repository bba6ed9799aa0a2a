/*
 * Stores a beam strain load: a list text, a load-case ID and a value. It is read from and written
 * to a slash-separated record with the keyword "LoadBeamStrain". parseFields takes either a
 * four-field record without a name or a longer one with the name in field 1. genIFC adds the load
 * to an exchange load case as a constant linear activity on the load's curve members.
 */
using System;
using System.Collections.Generic;
using ZenviNia.IFC;

using ZenviNia.Structure.StructLists;
using Rhino.Geometry;
using ZenviNia.GGRhino;
using ETABSv1;

namespace ZenviNia.Structure.StructLoads
{
  /// <summary>
  /// Structural object class with load
  /// </summary>
  public class StructLoadBeamStrain : StructLoad//已完成
  {
    public StructLoadBeamStrain(string list, int caseID, double load)
      : base(list, caseID, load)
    {
    }
    internal static StructLoadBeamStrain Parse(string str)
    {
      return parseFields(getFields(str));
    }

    internal static StructLoadBeamStrain parseFields(string[] fields)
    {
      if (fields == null)
        return null;
      string keyword = TextTools.getKeyWord(fields[0]);
      StructLoadBeamStrain load;
      // The keyword comparison ignores case; any other keyword returns null.
      switch (string.Compare(keyword, "LoadBeamStrain", true))
      {
        case 0:
          // Without a name the list, case and value sit in fields 1 to 3; otherwise they shift one
          // place to 2 to 4. A longer record with fewer than five fields throws on the index.
          if (fields.Length == 4)
          {
            load = new StructLoadBeamStrain(fields[1], int.Parse(fields[2]), double.Parse(fields[3], ggBasic.ni));
            load.mSID = TextTools.parseSID(fields[0]);
          }
          else
          {
            load = new StructLoadBeamStrain(fields[2], int.Parse(fields[3]), double.Parse(fields[4], ggBasic.ni));
            load.mSID = TextTools.parseSID(fields[0]);
            load.Name = fields[1];
          }
          return load;
        default:
          return null;

      }
    }


    /// <summary>
    /// Form string
    /// </summary>
    public override string ToString()
    {
      string s = "LoadBeamStrain";
      if (mSID != "")
      {
        // This rewrite changes mSID itself, so it holds for later writes as well.
        if (Status == STATUS.VIRTUALGH)
          mSID = TextTools.replaceText(mSID, "pp", "00");
        s = s + "/" + mSID;
      }
      else
      {
        // An empty SID is left out only for NEW and VIRTUALGH; other statuses write an empty
        // segment between the slashes.
        switch (Status)
        {
          case STATUS.NEW:
          case STATUS.VIRTUALGH:

            break;
          default:
            s = s + "/" + mSID;
            break;
        }
      }
      s += "/" + Name;
      return s + "/" + mList + "/" + mCaseId + "/" + mLoad.ToString(ggBasic.ni);
    }

    /// <summary>
    /// genIFC
    /// </summary>
    internal override void genIFC(IfcStructuralAnalysisModel sam, IfcStructuralLoadCase lc, List<int> genData)
    {
      // Loads whose size is 1e-8 or less add nothing. For example, 1e-9 is skipped and 0.5 is
      // exported.
      if (Math.Abs(mLoad) > 1e-8)
      {
        // The strain value becomes the x component of the force vector, with a zero second vector.
        IfcStructuralLoadLinearForce force = new IfcStructuralLoadLinearForce(sam.mDataSource, null, new Vector3d(mLoad, 0, 0), Vector3d.Zero, genData);
        lc.AddStructuralActivity(
          this.Name,
          getCurveMembers(),
          force, true, false, IfcStructuralCurveActivityTypeEnum.CONST, genData);
      }
    }

  }
}
