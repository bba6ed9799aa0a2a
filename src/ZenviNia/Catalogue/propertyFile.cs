using System.Collections.Generic;

namespace ZenviNia.Catalogue
{
    /// <summary>
    /// The items read from one catalogue file.
    /// </summary>
    public class propertyFile
    {
        internal List<ICatalogueCollectionItem> Items = new List<ICatalogueCollectionItem>();
    }
}
