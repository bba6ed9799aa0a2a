using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace ZenviNia.Catalogue
{
    /// <summary>
    /// A catalogue: items by name in nested collections (e.g. region, then standard).
    /// </summary>
    public class CatalogueBase<T> where T : class, ICatalogueCollectionItem
    {
        internal string Title = "";
        internal List<T> Items = new List<T>();
        internal SortedDictionary<string, CatalogueBase<T>> NestedCollections = new SortedDictionary<string, CatalogueBase<T>>(StringComparer.OrdinalIgnoreCase);

        internal CatalogueBase() { }

        /// <summary>
        /// Adds the items of every file the loader reads, each under the collections of its path.
        /// </summary>
        internal void load(CatalogueLoader<propertyFile> loader)
        {
            Title = loader.Title;
            foreach (propertyFile file in loader.Load())
                foreach (T item in file.Items.OfType<T>())
                {
                    CatalogueBase<T> c = this, n;
                    foreach (string key in item.CataloguePath)
                    {
                        if (!c.NestedCollections.TryGetValue(key, out n))
                            c.NestedCollections[key] = n = new CatalogueBase<T> { Title = key };
                        c = n;
                    }
                    c.Items.Add(item);
                }
        }

        /// <summary>
        /// The item of that name (any case) here, else in the nested collections; null when none.
        /// </summary>
        internal T Find(string name)
        {
            return Items.FirstOrDefault(i => string.Equals(i.Name, name, StringComparison.OrdinalIgnoreCase)) ?? NestedCollections.Values.Select(c => c.Find(name)).FirstOrDefault(i => i != null);
        }

        /// <summary>
        /// A menu of the nested collections (as sub-menus) and the items, which call handler.
        /// </summary>
        internal ToolStripMenuItem GenerateMenu(EventHandler handler)
        {
            ToolStripMenuItem menu = new ToolStripMenuItem(Title);
            foreach (CatalogueBase<T> c in NestedCollections.Values)
                menu.DropDownItems.Add(c.GenerateMenu(handler));
            foreach (T item in Items)
                menu.DropDownItems.Add(new ToolStripMenuItem(item.Name, null, handler));
            return menu;
        }
    }
}
