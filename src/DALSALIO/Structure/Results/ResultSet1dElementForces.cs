namespace ZenviNia.Structure.Results
{
    /// <summary>
    /// Force results of 1d elements, wrapped by GH_ResultSet1dElementForces; the force extractor
    /// gives plain ResultSet1dElements, one per component.
    /// </summary>
    public class ResultSet1dElementForces : ResultSet1dElements { }
}
