using Grasshopper.Kernel;

namespace ZenviNia.GH
{
    /// <summary>
    /// Follows the Grasshopper documents: each document works on a model database of its own.
    /// </summary>
    internal class valroLixEventHandler
    {
        internal static valroLixEventHandler Instance { get; private set; }

        /// <summary>
        /// True while only part of a document is solved; importers keep the database then.
        /// </summary>
        internal bool mPartSolution = false;

        public valroLixEventHandler()
        {
            Instance = this;
        }

        public void OnDocumentAdded(GH_DocumentServer sender, GH_Document doc)
        {
            valroLixUtil.changeDatabase(doc.RuntimeID);
        }

        public void OnDocumentRemoved(GH_DocumentServer sender, GH_Document doc)
        {
            valroLixUtil.closeDatabase(doc.RuntimeID);
        }
    }
}
