using System;
using System.Collections.Generic;
using ZenviNia.IFC;
using ZenviNia.Structure.StructLists;

namespace ZenviNia.Structure.StructLoads
{
	/// <summary>
	/// Analysis cases data
	/// </summary>
	public class StructLoadCaseCombination : StructLoadAggregate
	{
		/// <summary>
		/// This enum defines the combination type
		/// </summary>
		public enum Type { LinearAdditive = 0, Envelope = 1, AbsoluteAdditive = 2, SRSS = 3, RangeAdditive = 4 };

		internal Type mType;//荷载组合的类型


		internal string mNotes = "";
		internal List<int> mCases = new List<int>();
		internal List<int> mCombos = new List<int>();
		internal List<double> mFactorsCases = new List<double>();
		internal List<double> mFactorsCombos = new List<double>();
		public StructLoadCaseCombination() 
		{
		}
		internal StructLoadCaseCombination(int id, string name,Type type, List<StructAnalysisCase> cases, List<double> caseFactors, 
			List<StructLoadCaseCombination> combos, List<double> comboFactors,string notes)
			: base(id,name)
		{
			// Cases and their factors are kept in separate lists, paired by position. Lengths are
			// not checked, so callers must supply one factor for each case or combination.
			mType = type;
			if (cases != null && cases.Count > 0)
			{
				// Only ids are stored. Null or empty inputs leave the default empty lists, never
				// null.
				mCases = cases.ConvertAll(x=>x.ID);
			}
			if (caseFactors != null && caseFactors.Count > 0)
			{
				mFactorsCases.AddRange(caseFactors);
			}
			if (combos != null && combos.Count > 0)
			{
				mCombos = combos.ConvertAll(x=>x.ID);
			}
			if (comboFactors != null && comboFactors.Count > 0)
			{
				mFactorsCombos.AddRange(comboFactors);
			}
		}

		internal bool updateCOM(ETABSv1.cSapModel model)
		{
      // Only the name and type are sent, so the cases, combinations and factors here are not
      // transferred by this call. The result code of Add is ignored and true is always returned.
      model.RespCombo.Add(this.Name , (int)mType);
			return true;
		}

		internal List<SAP.SAPLoadCase> getCases()
		{
      // Each id is looked up through the model's lookup. An id that is not present there is not
      // handled here.
      return this.mCases.ConvertAll(x => this.ProjectContext.ModelRegistry.LoadCases[x]);
		}
		internal void genIFC(STPModelData m, IfcStructuralAnalysisModel sam, List<int> genData)
		{
		}
	}
}
