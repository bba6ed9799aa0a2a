namespace ZenviNia.Catalogue
{
    /// <summary>
    /// An item of a catalogue: found by its name, filed under its path of nested collections.
    /// </summary>
    public interface ICatalogueCollectionItem
    {
        string Name { get; }
        string[] CataloguePath { get; }
    }
}
