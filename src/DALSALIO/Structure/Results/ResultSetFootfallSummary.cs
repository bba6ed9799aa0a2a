namespace ZenviNia.Structure.Results
{
    /// <summary>
    /// Footfall summary result set, wrapped by GH_ResultSetFootfallSummary; no extractor fills it
    /// yet.
    /// </summary>
    public class ResultSetFootfallSummary : ResultSet { }
}
