/*
 * Stores the analysis solver settings: solver nature, run process, thread count, parallel-run
 * count, response-file size limit and an optional stiffness case name. It can format them as
 * tab-separated label and value text.
 */
namespace ZenviNia.Structure.SAP
{
    public class SAPSolverOptions
    {
        public enum Nature
        {
            Standard = 0,
            Advanced = 1,
            MultiThreaded = 2
        };
        public enum Process
        {
            Auto = 0,
            GUI = 1,
            Separate = 2
        }
        internal Nature SolverNature;
        /// <summary>
        /// These -1 and 0 values are the settings a caller gets unless it assigns them.
        /// </summary>
        public int NumberAnalysisThreads = -1;
        public int NumberParallelRuns = 0;
        public int MaximumSizeResponseFile = -1;
        internal Process RunProcess;
        /// <summary>
        /// Not included in ToString.
        /// </summary>
        public bool m32BitSolver = false;

        /// <summary>
        /// An empty string means no stiffness case. ToString then leaves out the stiffness entry.
        /// </summary>
        internal string StiffnessCaseName = "";
        public SAPSolverOptions() : base() { }
        /// <summary>
        /// Only the case's name is kept. A null case leaves StiffnessCaseName empty.
        /// </summary>
        public SAPSolverOptions(Nature n, Process p, SAPLoadCase stiffCase)
        {
            SolverNature = n;
            RunProcess = p;
            if (stiffCase != null)
                StiffnessCaseName = stiffCase.Name;
        }
        public override string ToString()
        {
            // Each label below is printed next to the value of the field it names.
            return "Solution Nature\t" + SolverNature.ToString() + "\tSolution Process Option:\t" + RunProcess.ToString()
              + "\tNumberAnalysisThreads:\t" + NumberAnalysisThreads.ToString() + "\tNumberParallelRuns:\t" + NumberParallelRuns.ToString() + "\tMaximumSizeResponseFile:\t" + MaximumSizeResponseFile.ToString() + (string.IsNullOrEmpty(StiffnessCaseName) ? "" : "\tStiffness Case:\t" + StiffnessCaseName);
        }
    }
}
