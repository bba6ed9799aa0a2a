namespace ZenviNia.Structure.Results
{
    /// <summary>
    /// Buckling load factor result set, wrapped by GH_ResultSetBucklingFactors; no extractor fills
    /// it yet.
    /// </summary>
    public class ResultSetBucklingFactors : ResultSet { }
}
