namespace ZenviNia.IFC
{
    /// <summary>
    /// Wall data a surface member's analysis parameters may carry (StructuralSurfaceMemberParams);
    /// no caller reads any of it.
    /// </summary>
    internal class WallInfo
    {
    }
}
