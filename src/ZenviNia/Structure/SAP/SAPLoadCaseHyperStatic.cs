namespace ZenviNia.Structure.SAP
{
    /// <summary>
    /// Hyperstatic load case: the secondary effects of the loads of a linear static base case.
    /// </summary>
    public class SAPLoadCaseHyperStatic : SAPLoadCase
    {
        internal string BaseCase;

        public SAPLoadCaseHyperStatic(string name, string baseCase) : base(name)
        {
            BaseCase = baseCase;
        }

        public override string ToString() => "LOADCASE " + Name + " TYPE HYPERSTATIC BASE " + BaseCase;

        internal override bool AddToModel(ETABSv1.cSapModel model, double scale)
        {
            return model.LoadCases.HyperStatic.SetCase(Name) == 0 && model.LoadCases.HyperStatic.SetBaseCase(Name, BaseCase) == 0;
        }
    }
}
