/*
 * Option holders for import and solve steps, plus an abstract model modification hook.
 */
using System.Collections.Generic;
using ETABSv1;
using ZenviNia.Structure.SAP;
namespace ZenviNia.Structure
{
	public class ImportOptions
	{
		private bool _ImportForConversion;

		private bool _AttachToInstance;

		public bool ImportForConversion
		{
			get
			{
				return _ImportForConversion;
			}
			set
			{
				_ImportForConversion = value;
			}
		}

		public bool AttachToInstance
		{
			get
			{
				return _AttachToInstance;
			}
			set
			{
				_AttachToInstance = value;
			}
		}
	}

	public class SolveOptions
	{
		internal bool skipSolve;

		internal List<SAPLoadCase> tasks = new List<SAPLoadCase>();

		internal StructNodeRestraint globalRestraint;

		internal ZenviNia.Structure.SAP.SAPSolverOptions solverOptions;

		/// <summary>
		/// Marks the solve to be skipped when tasks is null or empty. The list is kept by
		/// reference, not copied.
		/// </summary>
		public SolveOptions(List<SAPLoadCase> tasks, StructNodeRestraint globalRestraint, ZenviNia.Structure.SAP.SAPSolverOptions solverOptions)
		{
			this.tasks = tasks;
			if (tasks == null || tasks.Count == 0)
			{
				skipSolve = true;
			}
			this.globalRestraint = globalRestraint;
			this.solverOptions = solverOptions;
		}

		/// <summary>
		/// Copies every field; the task list and option objects are shared with the source instead
		/// of cloned.
		/// </summary>
		public SolveOptions(SolveOptions solveOptions)
		{
			skipSolve = solveOptions.skipSolve;
			tasks = solveOptions.tasks;
			globalRestraint = solveOptions.globalRestraint;
			solverOptions = solveOptions.solverOptions;
		}
	}

	public abstract class ModifyModel
	{
		/// <summary>
		/// Each subclass changes the model with two factors and may report text through message.
		/// </summary>
		internal abstract void ApplyToModel(cSapModel sapModel, double firstFactor, double secondFactor, ref string message);
	}
}
