namespace ZenviNia.GH.Structure
{
    /// <summary>
    /// The structural point components' common name: what the point attribute components call
    /// the object they describe.
    /// </summary>
    internal static class ggCreateOrFindPoint
    {
        internal const string mType = "Point";
    }
}
