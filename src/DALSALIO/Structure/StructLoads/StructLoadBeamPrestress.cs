/*
 * Stores a beam prestress load: a list text, a load-case ID and one value. Parse splits a
 * slash-separated record and hands it to parseFields. parseFields accepts two layouts: four fields
 * without a name, or a longer form with the name in field 1. ToString always writes the named
 * form.
 */
using ZenviNia.Structure.StructLists;
using Rhino.Geometry;
using ZenviNia.GGRhino;
using ETABSv1;

namespace ZenviNia.Structure.StructLoads
{
  /// <summary>
  /// This class represent for structural beam prestress load
  /// </summary>
  public class StructLoadBeamPrestress : StructLoad//已完成
  {
    /// <summary>
    /// Constructor
    /// </summary>
    public StructLoadBeamPrestress(string list, int caseID, double load)
      : base(list, caseID, load)
    {
    }
    internal static StructLoadBeamPrestress Parse(string str)
    {
      // getFields splits the text; parseFields returns null when the result is null or the keyword
      // differs.
      return parseFields(getFields(str));
    }

    internal static StructLoadBeamPrestress parseFields(string[] fields)
    {
      if (fields == null)
        return null;
      string keyword = TextTools.getKeyWord(fields[0]);
      StructLoadBeamPrestress load;
      // The keyword is compared without regard to case, so "loadbeamprestress" also matches.
      switch (string.Compare(keyword, "LoadBeamPrestress", true))
      {
        case 0:
          // Four fields means keyword, list, case and value, with no name. Any other count is read
          // as keyword, name, list, case and value. If there are fewer than five fields, the index
          // throws.
          if (fields.Length == 4)
          {
            load = new StructLoadBeamPrestress(fields[1], int.Parse(fields[2]), double.Parse(fields[3], ggBasic.ni));
            load.mSID = TextTools.parseSID(fields[0]);
          }
          else
          {
            load = new StructLoadBeamPrestress(fields[2], int.Parse(fields[3]), double.Parse(fields[4], ggBasic.ni));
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
      string s = "LoadBeamPrestress";
      // When Status is VIRTUALGH, "pp" in mSID is replaced by "00" and the change is kept in the
      // field.
      if (mSID != "")
      {
        if (Status == STATUS.VIRTUALGH)
          mSID = TextTools.replaceText(mSID, "pp", "00");
        s = s + "/" + mSID;
      }
      else
      {
        // With an empty SID, NEW and VIRTUALGH write no SID segment. Other statuses write an empty
        // one, as in "LoadBeamPrestress//name/...".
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
      // For example, SID empty, status NEW, name P1, list 5, case 2 and load 1.5 give
      // "LoadBeamPrestress/P1/5/2/1.5".
      return s + "/" + mList + "/" + mCaseId + "/" + mLoad.ToString(ggBasic.ni);
    }

  }
}
