// Stand-in for Grasshopper's component and document servers: categories are recorded, documents
// are added and removed by the host, and the document events are raised.
using System;
using System.Collections.Generic;

namespace Grasshopper.Kernel
{
    public class GH_ComponentServer
    {
        public Dictionary<string, string> CategoryShortNames { get; } = new Dictionary<string, string>();
        public Dictionary<string, char> CategorySymbolNames { get; } = new Dictionary<string, char>();

        public void AddCategoryShortName(string category, string shortName) { CategoryShortNames[category] = shortName; }
        public void AddCategorySymbolName(string category, char symbol) { CategorySymbolNames[category] = symbol; }
    }

    public class GH_DocumentServer
    {
        public delegate void DocumentAddedEventHandler(GH_DocumentServer sender, GH_Document doc);
        public delegate void DocumentRemovedEventHandler(GH_DocumentServer sender, GH_Document doc);

        public event DocumentAddedEventHandler DocumentAdded;
        public event DocumentRemovedEventHandler DocumentRemoved;

        readonly List<GH_Document> mDocuments = new List<GH_Document>();
        public IList<GH_Document> Documents { get { return mDocuments.AsReadOnly(); } }

        public void AddDocument(GH_Document doc)
        {
            mDocuments.Add(doc);
            DocumentAdded?.Invoke(this, doc);
        }

        public void RemoveDocument(GH_Document doc)
        {
            if (mDocuments.Remove(doc))
                DocumentRemoved?.Invoke(this, doc);
        }
    }

    public class GH_Document
    {
        static ulong mNextId = 1;
        /// <summary>A number no other document of this session has.</summary>
        public ulong RuntimeID { get; } = mNextId++;
        public string FilePath { get; set; } = "";
    }
}
