/*
 * Holds analysis settings under an ID and name: a list of analysis cases and a stage number.
 * SolToString writes a solution method as text.
 */
using System.Collections.Generic;
using ZenviNia.Structure.StructLists;
using ETABSv1;


namespace ZenviNia.Structure.StructLoads
{
	/// <summary>
	/// Save analysises option
	/// </summary>
	public class StructTask : StructObj
	{
		internal List<StructAnalysisCase> mCases = new List<StructAnalysisCase>();
		internal int mStage;
		public StructTask() 
		{ }
		internal StructTask(int id, string name, int stage) : base(id, name) 
		{
			mStage = stage;
		}
		internal static StructTask Parse(string str)
		{
			return parseFields(getFields(str));
		}

		internal static StructTask parseFields(string[] arrText)
		{
			return null;
		}

		internal string SolToString(SOLUTION sol)
		{
			string s = "Method/";
			// Four P-Delta values get hyphenated labels; any other value uses its enum name. For
			// example, STATIC_PD gives "Method/Static_P-Delta" and STATIC_NL_PD gives
			// "Method/Static_Nonlinear_P-Delta".
			switch (sol)
			{
				case SOLUTION.STATIC_PD: s += "Static_P-Delta"; break;
				case SOLUTION.STATIC_NL_PD: s += "Static_Nonlinear_P-Delta"; break;
				case SOLUTION.MODAL_PD: s += "Modal_P-Delta"; break;
				case SOLUTION.RITZ_PD: s += "Ritz_P-Delta"; break;
				default: s += sol.ToString(); break;
			}
			return s;
		}
	}
}
