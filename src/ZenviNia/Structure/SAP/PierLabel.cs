using ETABSv1;

namespace ZenviNia.Structure.SAP
{
    /// <summary>
    /// A pier label: walls and columns carrying it are designed together as one pier.
    /// </summary>
    public class PierLabel : StructObj
    {
        public PierLabel() { }

        internal bool AddToModel(cSapModel model)
        {
            return model.PierLabel.SetPier(Name) == 0;
        }
    }
}
