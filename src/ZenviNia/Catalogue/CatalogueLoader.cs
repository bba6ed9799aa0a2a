using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace ZenviNia.Catalogue
{
    /// <summary>
    /// Reads the files of a catalogue folder: the file named, else every file ending in
    /// FileSuffix (in its sub-folders too when searchSubfolders is set), in name order.
    /// </summary>
    public class CatalogueLoader<T>
    {
        readonly ICatalogueSerializer<T> mSerializer;
        readonly string mFile, mDirectory;
        readonly bool mSubfolders;
        internal string Title, FileSuffix = "";

        internal CatalogueLoader(ICatalogueSerializer<T> serializer, string file, string directory, string title, bool searchSubfolders)
        {
            mSerializer = serializer; mFile = file; mDirectory = directory ?? ""; Title = title; mSubfolders = searchSubfolders;
        }

        internal IEnumerable<T> Load()
        {
            IEnumerable<string> files = !string.IsNullOrEmpty(mFile) ? new[] { Path.Combine(mDirectory, mFile) }
                : Directory.Exists(mDirectory) ? Directory.GetFiles(mDirectory, "*." + FileSuffix, mSubfolders ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly) : new string[0];
            return files.Where(File.Exists).OrderBy(f => f).Select(f => mSerializer.Read(f)).ToList();
        }
    }
}
