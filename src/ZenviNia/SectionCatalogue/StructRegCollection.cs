using System.IO;
using ZenviNia.Structure.Props;
using ZenviNia.Structure.SAP.LibrarySection;

namespace ZenviNia.SectionCatalogue
{
    /// <summary>
    /// The sections of one catalogue file (a region), titled by the file's description.
    /// </summary>
    public class StructRegCollection
    {
        readonly SAPLibrarySections mLibrary;
        internal string Title;

        internal StructRegCollection(string file)
        {
            mLibrary = new SAPLibrarySections(file);
            Title = mLibrary.Title ?? Path.GetFileNameWithoutExtension(file);
        }

        internal StructBaseProperties Find(string family, string name) { return mLibrary.Find(family, name); }
    }
}
