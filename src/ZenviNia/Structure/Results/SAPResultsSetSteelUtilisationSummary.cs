namespace ZenviNia.Structure.Results
{
    /// <summary>
    /// Steel frame design summary: one ratio, its type, station and combination per frame.
    /// </summary>
    public class SAPResultsSetSteelUtilisationSummary : SAPResultsSetFramUtilisationSummary { }
}
