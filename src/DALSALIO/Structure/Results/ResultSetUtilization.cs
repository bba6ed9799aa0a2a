namespace ZenviNia.Structure.Results
{
    /// <summary>
    /// Utilisation result set, wrapped by GH_ResultSetUtilizations; no extractor fills it yet.
    /// </summary>
    public class ResultSetUtilization : ResultSet { }
}
