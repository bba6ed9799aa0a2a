/*
 * Holds a steel design setup and runs it in an ETABS model through cSapModel.DesignSteel. A
 * StructDesign keeps a design code string, group IDs, strength and deflection combination IDs, and
 * a list of objectives. runSteelDesign calls these in order: set the code, let each objective send
 * its targets, select groups and combinations, start the design, then sort member names into
 * passed and failed and collect the members whose sections are reported. IDs are turned into names
 * through lookups on aco.isb.akf. TargetDisp and TargetModes are the objectives: each sends target
 * displacements or target periods for one load case.
 */
using System;
using System.Collections.Generic;
using ZenviNia.Structure;
using ZenviNia.Structure.SAP;
using ZenviNia.Structure.Props;

using ggUI = ggRhinoUI.ggRhinoUILib;
using ggio = ZenviNia.aaIO.ggIOLib;
using fensano = ZenviNia.Interops.SAP;
using ggl = ZenviNia.GGLib.ggL;
using cts = ZenviNia.Structure.Katanan;
using aeae = ZenviNia.aaGeneral.aaExtensionMethods;

using sll = ZenviNia.Structure.StructLists;
using elB1 = ZenviNia.Structure.Elements.IStructBeam;



namespace ZenviNia.Structure
{
	/// <summary> Design Class </summary>
	/// 
	public class StructDesign : StructObj
	{
		/// <summary>
		/// The default keeps the enum name unchanged; only the first constructor replaces it with
		/// the form from adjust, and the reading constructor leaves this value.
		/// </summary>
		internal string mDesignCode = DesignCode.AISCvASD01.ToString();

		/// <summary>
		/// An ID of 0 stands for all steel design groups in runSteelDesign.
		/// </summary>
		internal List<int> mGroupIDs = new List<int>();

		internal List<int> mStrengthComboIDs = new List<int>();

		internal List<int> mDeflectionComboIDs = new List<int>();

		internal List<Objectives> mObjectives = new List<Objectives>();

		#region Constructors

		internal StructDesign(DesignCode code, List<sll.StructList> groups)
		{
			this.mDesignCode = StructDesign.adjust(code);
			// Only the list IDs are kept; runSteelDesign looks the names up again when it runs.
			this.mGroupIDs = groups.ConvertAll<int>((sll.StructList grp) => grp.mID);
		}

		/// <summary>
		/// Adjust the design code to ETABS intrinsic letters
		/// </summary>
		/// <remarks></remarks>	
		public static string adjust(DesignCode c)
		{
			//! Convert
			return c.ToString().Replace('_', ' ').Replace('x', '-').Replace('v', '/').Replace('z', ':');
		}

		/// <summary>
		/// Reading Constructor
		/// </summary>
		internal StructDesign(int id, string name, List<sll.StructList> groups, List<StructLoads.StructLoadCaseCombination> strengthCombos, List<StructLoads.StructLoadCaseCombination> deflectionCombos, List<Objectives> objectives)
		{
			// This constructor stores the ID, name, groups, combo lists and objectives.
			this.mID = id;
			// Combination and group objects are reduced to their IDs, while the objectives list is
			// kept as passed.
			this.mName = name;
			this.mGroupIDs = groups.ConvertAll<int>((sll.StructList grp) => grp.mID);
			this.mStrengthComboIDs = strengthCombos.ConvertAll<int>((StructLoads.StructLoadCaseCombination cmb) => cmb.mID);
			this.mDeflectionComboIDs = deflectionCombos.ConvertAll<int>((StructLoads.StructLoadCaseCombination cmb) => cmb.mID);
			this.mObjectives = objectives;
		}
		#endregion

		/// <summary>
		/// Fills the passed, failed and sections lists supplied by the caller and always returns
		/// true; results of the ETABS calls are not checked.
		/// </summary>
		internal bool runSteelDesign(ETABSv1.cSapModel sapModel, double lenScale, List<string> passed, List<string> failed, List<elB1> sections)
		{

			int ty = sapModel.DesignSteel.SetCode(this.mDesignCode);

			// Objective
			for (int i = 0; i < this.mObjectives.Count; i++)
			{
				// Objectives send their targets before groups and combinations are selected and
				// before StartDesign.
				var AB1 = this.mObjectives[i].updateCOM(sapModel, lenScale);
			}

			for (int i = 0; i < this.mGroupIDs.Count; i++)
			{
				// Group ID 0 selects the group named ALLSteelDesignGroups; any other ID is
				// resolved through aco.isb.akf.itm to a list name.
				if (this.mGroupIDs[i] == 0) sapModel.DesignSteel.SetGroup("ALLSteelDesignGroups", true);
				else
				{
					sll.StructList sG = aco.isb.akf.itm[this.mGroupIDs[i]];
					sapModel.DesignSteel.SetGroup(sG.mName, true);
				}
			}
			for (int i = 0; i < this.mStrengthComboIDs.Count; i++)
			{
				// Combination IDs become names through aco.isb.akf.itb, and every one is marked
				// for strength design.
				sapModel.DesignSteel.SetComboStrength(aco.isb.akf.itb[this.mStrengthComboIDs[i]].mName, true);
			}
			for (int i = 0; i < this.mDeflectionComboIDs.Count; i++)
			{
				sapModel.DesignSteel.SetComboDeflection(aco.isb.akf.itb[this.mDeflectionComboIDs[i]].mName, true);
			}

			sapModel.DesignSteel.StartDesign();

			// Data
			int TNum1 = 0, TNum2 = 0, TNum3 = 0;
			string[] TStr1 = new string[] { };
			sapModel.DesignSteel.VerifyPassed(ref TNum1, ref TNum2, ref TNum3, ref TStr1);

			// The first TNum2 names go to passed and the rest up to TNum1 to failed: with TNum1 =
			// 5 and TNum2 = 3, names 0 to 2 pass and 3 to 4 fail.
			for (int i = 0; i < TNum2; i++) passed.Add(TStr1[i]);
			for (int i = TNum2; i < TNum1; i++) failed.Add(TStr1[i]);
			// TNum1 and TStr1 are reused here for the names returned by VerifySections.
			sapModel.DesignSteel.VerifySections(ref TNum1, ref TStr1);

			for (int i = 0; i < TNum1; i++)
			{
				// Each returned name is resolved through aco.isb.akf.isi.atf and cast to elB1
				// before being added.
				var beam = aco.isb.akf.isi.atf(TStr1[i]);
				sections.Add((elB1)beam);
			}

			return true;
		}
	}
	public class Objectives
	{
		/// <summary>
		/// The base objective sends nothing and reports false.
		/// </summary>
		internal virtual bool updateCOM(ETABSv1.cSapModel model, double lenScale)
		{
			return false;
		}
	}

	public class TargetDisp : Objectives
	{
		internal int mLoadCaseID;

		internal List<int> mNodeIDs = new List<int>();

		internal List<double> mTargetDisps = new List<double>();

		#region Constructors
		/// <summary>
		/// mTargetDisps is matched to mNodeIDs by index, so it needs at least as many values as
		/// there are nodes.
		/// </summary>
		internal TargetDisp(StructLoads.StructLoadCase loadCase, List<StructNode> nodes, List<double> values) : base()
		{
			this.mLoadCaseID = loadCase.mID;
			this.mNodeIDs = nodes.ConvertAll<int>((StructNode node) => node.mID);
			this.mTargetDisps = values;
		}
		#endregion

		internal override bool updateCOM(ETABSv1.cSapModel model, double lenScale)
		{
			// The load pattern found by ID is used as a load case, and nothing is sent when it is
			// null.
			SAP.SAPLoadPattern sLP = aco.isb.akf.isz[this.mLoadCaseID];
			StructLoads.StructLoadCase sLC = sLP;
			if (sLC != null)
			{
				if (this.mNodeIDs.Count > 0)
				{
					string[] sEP = new string[this.mNodeIDs.Count];
					string[] sST = new string[this.mNodeIDs.Count];
					double[] aVal = new double[this.mNodeIDs.Count];
					for (int i = 0; i < this.mNodeIDs.Count; i++)
					{
						// Every entry repeats the same load case name, paired with one node name
						// and its target.
						sEP[i] = sLC.mName;
						sST[i] = aco.isb.akf.isn[this.mNodeIDs[i]].mName;
						// Targets are multiplied by lenScale: with lenScale 1000, a target of 0.02
						// becomes 20.
						aVal[i] = lenScale * this.mTargetDisps[i];
					}
					// True only when SetTargetDispl returns 0.
					return 0 == model.DesignSteel.SetTargetDispl(this.mNodeIDs.Count, ref sEP, ref sST, ref aVal, true);
				}
			}
			return false;
		}
	}

	public class TargetModes : Objectives
	{
		internal int mLoadCaseID;

		internal List<int> mModeNumbers = new List<int>();

		internal List<double> mTargetPeriods = new List<double>();

		#region Constructors

		/// <summary>
		/// Missing mode numbers are counted on from the last given mode: modes {2} with three
		/// periods become {2, 3, 4}, and null modes with two periods become {1, 2}.
		/// </summary>
		internal TargetModes(StructLoads.StructLoadCase loadCase, List<int> modes, List<double> periods) : base()
		{
			this.mLoadCaseID = loadCase.mID;
			if (modes != null) this.mModeNumbers.AddRange(modes);
			// The caller's periods list is kept as is, not copied.
			this.mTargetPeriods = periods;
			if (this.mModeNumbers.Count < periods.Count)
			{
				int num = ((this.mModeNumbers.Count == 0) ? 0 : this.mModeNumbers[this.mModeNumbers.Count - 1]) + 1;
				for (int i = this.mModeNumbers.Count; i < this.mTargetPeriods.Count; i++) this.mModeNumbers.Add(num++);
			}
		}


		#endregion

		internal override bool updateCOM(ETABSv1.cSapModel model, double lenScale)
		{
			SAP.SAPLoadPattern sLP = aco.isb.akf.isz[this.mLoadCaseID];
			StructLoads.StructLoadCase sLC = sLP;
			if (sLC != null)
			{
				if (this.mTargetPeriods.Count > 0)
				{
					int[] aModes = this.mModeNumbers.ToArray();
					double[] aPeriods = this.mTargetPeriods.ToArray();
					// The period count sets how many entries are sent, and the result is true only
					// when SetTargetPeriod returns 0.
					return 0 == model.DesignSteel.SetTargetPeriod(this.mTargetPeriods.Count, sLC.mName, ref aModes, ref aPeriods, true);
				}
			}
			return false;
		}
	}
}
