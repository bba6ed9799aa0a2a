namespace ZenviNia
{
    /// <summary>
    /// The plug-in's options, one set per assembly (ggAssembly.mOptions).
    /// </summary>
    internal class GeomGymOptions
    {
    }
}
