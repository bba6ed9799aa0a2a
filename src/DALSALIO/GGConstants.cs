namespace ZenviNia
{
    /// <summary>
    /// User-string keys on drawn Rhino objects: SAP_GUID links a drawing to its elements,
    /// SAP_3DGUID names the 3D drawing of an element.
    /// </summary>
    internal static class GGConstants
    {
        internal const string SAP_GUID = "SAP_GUID", SAP_3DGUID = "SAP_3DGUID";
    }
}
