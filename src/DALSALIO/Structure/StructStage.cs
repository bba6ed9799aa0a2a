/*
 * Defines two slash-text records for construction stages. StructStage holds an ID, name, colour
 * and list definition. StructStageProp links an element kind to an element property code and a
 * stage property code. Each has Parse, which passes the fields from getFields to parseFields after
 * a case-insensitive keyword check. Each also has a ToString that writes the keyword, an optional
 * SID segment and its values.
 */
using System;
using System.Drawing;
using ZenviNia.Structure.StructLists;

namespace ZenviNia.Structure
{
	/// <summary>
	/// Stage construction data
	/// </summary>
	public class StructStage : StructObj
	{
		public StructStage()
		{
		}
		/// <summary>
		/// constructor
		/// </summary>
		public StructStage(int ID, string Name, Color color, string ListDef)
			: base(ID, Name)
		{
			mColor = color;
			mListDef = ListDef;
		}
		internal string mListDef;//模拟阶段
		internal static StructStage Parse(string str)
		{
			return parseFields(getFields(str));
		}

		internal static StructStage parseFields(string[] arrText)
		{
			if (arrText == null)
				return null;
			string keyword = TextTools.getKeyWord(arrText[0]);
			// A keyword other than StageData returns null before any field is read.
			if (string.Compare(keyword, "StageData", true) != 0)
			{
				return null;
			}
			StructStage stage = null;

			return stage;

		}
		/// <summary>
		/// 写结构模拟阶段
		/// </summary>
		internal string ToString()
		{
			string s = "StageData";
			if (mSID != "")
			{
				// Under VIRTUALGH, "pp" in mSID becomes "00" permanently; an empty SID is left out
				// only for NEW and VIRTUALGH.
				if (Status == STATUS.VIRTUALGH)
					mSID = TextTools.replaceText(mSID, "pp", "00");
				s = s + "/" + mSID;
			}
			else
			{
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
			// The order is ID, name, the object attributes text and then the list definition.
			return s + "/" + ID + "/" + Name + "/" + getObjAtts() + "/" + mListDef;
		}
	}

	/// <summary>
	/// 模拟阶段中单元属性
	/// </summary>
	public class StructStageProp : StructObj
	{
		/// <summary>
		/// Kind of module, there are Beam, Link, cable
		/// </summary>
		public enum Type { BEAM, SPRING, MASS, TWOD, LINK, CABLE }
		/// <summary>
		/// Stage module type
		/// </summary>
		internal Type mType;
		internal int mElemProp;//单元属性code
		internal int mStageProp;//模拟阶段属性code

		public StructStageProp() { }

		public StructStageProp(int ID, Type type, int elemProp, int StageProp)
			: base(ID)
		{
			mType = type;
			mElemProp = elemProp;
			mStageProp = StageProp;
		}
		internal static StructStageProp Parse(string str)
		{
			return parseFields(getFields(str));
		}

		internal static StructStageProp parseFields(string[] arrText)
		{
			if (arrText == null)
				return null;
			string keyword = TextTools.getKeyWord(arrText[0]);
			// A record needs at least five fields: keyword, ID, type, element property code and
			// stage property code.
			if (string.Compare(keyword, "StagePropData", true) != 0)
			{
				return null;
			}
			// "#" becomes "$$" before parsing, which reverses the "$$" to "#" swap that ToString
			// makes. Enum.Parse is case-sensitive and throws on an unknown kind; int.Parse throws
			// on non-numeric codes.
			Type type = (Type)Enum.Parse(typeof(Type), arrText[2].Replace("#", "$$"));
			return new StructStageProp(int.Parse(arrText[1]), type, int.Parse(arrText[3]), int.Parse(arrText[4]));

		}

		internal string ToString()
		{
			string s = "StagePropData";
			if (mSID != "")
			{
				if (Status == STATUS.VIRTUALGH)
					mSID = TextTools.replaceText(mSID, "pp", "00");
				s = s + "/" + mSID;
			}
			else
			{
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
			// For example, ID 3, type BEAM, codes 10 and 20, with an empty SID under NEW, give
			// "StagePropData/3/BEAM/10/20".
			return s + "/" + ID + "/" + mType.ToString().Replace("$$", "#") + "/" + mElemProp + "/" + mStageProp;
		}
	}
}
