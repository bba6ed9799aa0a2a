// Stand-in for Grasshopper's component and document servers and the document: categories are
// recorded, documents are added and removed by the host (raising the events), and a document
// holds objects and solves them.
using System;
using System.Collections.Generic;
using System.Linq;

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

    public enum GH_ProcessStep { PreProcess, Process, PostProcess }

    /// <summary>A document: objects in the order added; a solution solves its components in that order.</summary>
    public class GH_Document
    {
        static ulong mNextId = 1;
        /// <summary>A number no other document of this session has.</summary>
        public ulong RuntimeID { get; } = mNextId++;
        public string FilePath { get; set; } = "";
        readonly List<GH_DocumentObject> mObjects = new List<GH_DocumentObject>();
        public IList<GH_DocumentObject> Objects { get { return mObjects.AsReadOnly(); } }
        public GH_ProcessStep SolutionState { get; private set; } = GH_ProcessStep.PreProcess;

        public void AddObject(GH_DocumentObject obj)
        {
            obj.mDocument = this;
            mObjects.Add(obj);
        }

        /// <summary>Solves every component (Solve: clear, collect, compute); asked during a solution, it does nothing.</summary>
        public void NewSolution(bool expireAllObjects)
        {
            if (SolutionState == GH_ProcessStep.Process) return;
            SolutionState = GH_ProcessStep.Process;
            try { foreach (GH_Component c in mObjects.OfType<GH_Component>().ToList()) c.Solve(); }
            finally { SolutionState = GH_ProcessStep.PostProcess; }
        }
    }
}
