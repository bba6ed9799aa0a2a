namespace ZenviNia.Structure.Results
{
    /// <summary>
    /// Cold-formed frame design summary, laid out as the steel one; its extractor gives none yet.
    /// </summary>
    public class SAPResultsSetColdFormedUtilisationSummary : SAPResultsSetFramUtilisationSummary { }
}
