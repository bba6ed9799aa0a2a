using ETABSv1;

namespace ZenviNia.Structure.SAP
{
    /// <summary>
    /// A spandrel label: the wall parts carrying it are designed together as one spandrel, within
    /// one storey.
    /// </summary>
    public class SpandrelLabel : StructObj
    {
        /// <summary>True when the spandrel spans several storeys.</summary>
        internal bool mMultiStory;
        public SpandrelLabel() { }

        internal bool AddToModel(cSapModel model)
        {
            return model.SpandrelLabel.SetSpandrel(Name, mMultiStory) == 0;
        }
    }
}
