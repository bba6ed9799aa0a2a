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
		/// <summary>
		/// How the analysis program scales the members of the combination (as read; not written).
		/// </summary>
		internal string scaleFactorType = "";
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
      // Only the name and type are sent; AddToModel adds the cases, combinations and factors.
      // False when Add is not taken.
      return model.RespCombo.Add(this.Name , (int)mType) == 0;
		}

		/// <summary>
		/// Adds the combination (see updateCOM), then its load cases and the combinations it names,
		/// each with its factor; those must be in the model already. False when the combination or
		/// one of them is missing or not taken.
		/// </summary>
		internal bool AddToModel(ETABSv1.cSapModel model)
		{
			bool ok = updateCOM(model);
			ModelData d = this.ProjectContext.ModelRegistry;
			for (int i = 0; i < mCases.Count; i++)
				ok &= addCase(model, ETABSv1.eCNameType.LoadCase, d.LoadCases[mCases[i]], mFactorsCases[i]);
			for (int i = 0; i < mCombos.Count; i++)
				ok &= addCase(model, ETABSv1.eCNameType.LoadCombo, d.LoadCombinations[mCombos[i]], mFactorsCombos[i]);
			return ok;
		}

		bool addCase(ETABSv1.cSapModel model, ETABSv1.eCNameType type, StructObj item, double factor)
		{
			return item != null && model.RespCombo.SetCaseList(this.Name, ref type, item.Name, factor) == 0;
		}

		/// <summary>
		/// Adds the combination to the exchange model as a load group holding the load groups of the
		/// patterns of its cases.
		/// </summary>
		internal void addCombinationToIfc(Ifc.IfcStructuralAnalysisModel model, List<int> genData)
		{
			Ifc.IfcStructuralLoadGroup group = new Ifc.IfcStructuralLoadGroup(model, this.Name, Ifc.IfcLoadGroupTypeEnum.LOAD_COMBINATION);
			foreach (SAP.SAPLoadCase lc in getCases())
				if (lc != null)
					foreach (SAP.PatternAndFactor pf in lc.ConditionsAndFactors)
					{
						StructLoadCase p = this.ProjectContext.ModelRegistry.LoadPatterns[pf.Pattern];
						if (p?.mLoadGroup != null)
							group.AddRelated(p.mLoadGroup);
					}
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
