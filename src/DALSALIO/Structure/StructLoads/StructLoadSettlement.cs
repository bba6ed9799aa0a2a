/*
 * Stores a support settlement: a node list, a load-case ID, a direction and a value.
 * getElementType returns NODE, so the list members in StructLoad resolve its IDs as nodes.
 * parseFields reads a five-field record without a name, or a longer one with the name in field 1.
 * ToString writes the named form with the direction name before the value.
 */
using System;
using Rhino.Geometry;
using ZenviNia.Structure.StructLists;
using ZenviNia.IFC;
using ETABSv1;

namespace ZenviNia.Structure.StructLoads
{
	/// <summary>
	/// Structural object class with load
	/// </summary>
	public class StructLoadSettlement : StructLoad//已完成
	{
		internal DIRECTION mDir;
		public StructLoadSettlement(string list, int caseID, DIRECTION dir, double load)
			: base(list, caseID, load)
		{
			mDir = dir;
		}
		internal static StructLoadSettlement Parse(string str)
		{
			return parseFields(getFields(str));


		}
		internal override StructListType getElementType()
		{
			// Makes applyToEach and getIDs look the listed IDs up among the nodes.
			return StructListType.NODE;
		}

		internal static StructLoadSettlement parseFields(string[] fields)
		{
			if (fields == null)
				return null;
			string keyword = TextTools.getKeyWord(fields[0]);
			StructLoadSettlement load;
			switch (string.Compare(keyword, "LoadSettlement", true))
			{
				case 0:
					// Five fields means keyword, list, case, direction and value. Enum.Parse is
					// case-sensitive here and throws on a name that DIRECTION does not have.
					if (fields.Length == 5)
					{
						load = new StructLoadSettlement(fields[1], int.Parse(fields[2]), (DIRECTION)Enum.Parse(typeof(DIRECTION), fields[3]), double.Parse(fields[4], ggBasic.ni));
						load.mSID = TextTools.parseSID(fields[0]);
					}
					else
					{
						// The named form needs at least six fields; the name goes into Name after
						// construction.
						load = new StructLoadSettlement(fields[2], int.Parse(fields[3]), (DIRECTION)Enum.Parse(typeof(DIRECTION), fields[4]), double.Parse(fields[5], ggBasic.ni));
						load.mSID = TextTools.parseSID(fields[0]);
						load.Name = fields[1];
					}
					return load;
				default:
					return null;

			}
		}

		public override string ToString()
		{
			string s = "LoadSettlement";
			if (mSID != "")
			{
				// For VIRTUALGH, "pp" in mSID becomes "00" and stays changed.
				if (Status == STATUS.VIRTUALGH)
					mSID = TextTools.replaceText(mSID, "pp", "00");
				s = s + "/" + mSID;
			}
			else
			{
				// With an empty SID, NEW and VIRTUALGH write no SID segment; other statuses write
				// an empty one.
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
      // The direction is written by enum name, which matches what Enum.Parse reads back.
      return s + "/" + mList + "/" + mCaseId + "/" + mDir.ToString() + "/" + mLoad.ToString(ggBasic.ni);
		}

	}
}
