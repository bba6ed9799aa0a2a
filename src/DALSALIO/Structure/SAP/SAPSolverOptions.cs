namespace ZenviNia.Structure.SAP
{
    using System.Runtime.CompilerServices;

    /// <summary>
    /// Solver settings written as model text.
    /// </summary>
    public class SAPSolverOptions
    {
        internal Nature mNature;
        internal Process mProcess;
        internal bool m32;
        internal string mStiffnessCase = "";

        public SAPSolverOptions(Nature n, Process p, bool solve32, SAPLoadCase stiffCase)
        {
            this.mNature = n;
            this.mProcess = p;
            this.m32 = solve32;
            if (stiffCase != null)
            {
                this.mStiffnessCase = " " + stiffCase.Name;
            }
        }

        /// <summary>
        /// Produces for example "SOLVER Standard Auto OPTWIN64", with the enum names written
        /// verbatim and the stiffness case's name, when one is given, last.
        /// </summary>
        public override string ToString() =>
            ("SOLVER " + this.mNature.ToString() + " " + this.mProcess.ToString() + (this.m32 ? " OPTWIN32" : " OPTWIN64") + this.mStiffnessCase);

        public enum Nature
        {
            Standard,
            Advanced,
            MultiThreaded
        }

        public enum Process
        {
            Auto,
            GUI,
            Separate
        }
    }
}
