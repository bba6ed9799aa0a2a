namespace ZenviNia.Structure.SAP
{
    /// <summary>
    /// A lack-of-fit load on frames: the length by which they are made too long (negative: too
    /// short). The analysis program has no such load, so baking it reports failure.
    /// </summary>
    public class SAPLoadBeamLackOfFit : StructLoads.StructLoad
    {
        public SAPLoadBeamLackOfFit(string list, int caseID, double load) : base(list, caseID, load) { }
    }
}
