namespace ZenviNia.Structure.SAP
{
    /// <summary>
    /// Linear static load case that may continue from the stiffness of a nonlinear case.
    /// </summary>
    public class SAPLoadCaseStatic : SAPLoadCase
    {
        /// <summary>
        /// Name of the nonlinear case whose end state the case starts from; empty for zero initial
        /// conditions.
        /// </summary>
        internal string InitialCase = "";

        public SAPLoadCaseStatic(string name, System.Collections.Generic.List<SAPLoadPattern> patterns, System.Collections.Generic.List<double> factors) : base(name, patterns, factors) { }

        internal override bool AddToModel(ETABSv1.cSapModel model, double scale)
        {
            if (!base.AddToModel(model, scale))
                return false;
            return string.IsNullOrEmpty(InitialCase) || model.LoadCases.StaticLinear.SetInitialCase(Name, InitialCase) == 0;
        }
    }
}
