using ETABSv1;

namespace ZenviNia.Structure.SAP
{
    /// <summary>
    /// A spandrel label: the wall parts carrying it are designed together as one spandrel, within
    /// one storey.
    /// </summary>
    public class SpandrelLabel : StructObj
    {
        public SpandrelLabel() { }

        internal bool AddToModel(cSapModel model)
        {
            return model.SpandrelLabel.SetSpandrel(Name, false) == 0;
        }
    }
}
