using ZenviNia.Structure.SAP;

namespace ZenviNia
{
    /// <summary>
    /// Pier and spandrel labels of the active model.
    /// </summary>
    public partial class valroLixUtil
    {
        public static PierLabel allocatePierLabel(string name)
        {
            return store(mModel.ModelRegistry.PierLabels, new PierLabel { Name = name });
        }

        public static void releasePierLabel(int id)
        {
            mModel.ModelRegistry.PierLabels.Remove(id, false);
        }

        /// <summary>
        /// A spandrel label; multiStory lets its spandrels span more than one storey.
        /// </summary>
        public static SpandrelLabel allocateSpandrelLabel(string name, bool multiStory)
        {
            return store(mModel.ModelRegistry.SpandrelLabels, new SpandrelLabel { Name = name, mMultiStory = multiStory });
        }

        public static void releaseSpandrelLabel(int id)
        {
            mModel.ModelRegistry.SpandrelLabels.Remove(id, false);
        }
    }
}
