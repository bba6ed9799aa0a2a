namespace ZenviNia.Catalogue
{
    /// <summary>
    /// Reads one catalogue file.
    /// </summary>
    public interface ICatalogueSerializer<T>
    {
        T Read(string path);
    }
}
