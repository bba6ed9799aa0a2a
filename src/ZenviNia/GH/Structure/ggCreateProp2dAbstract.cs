using Grasshopper.Kernel;

namespace ZenviNia.GH.Structure
{
    /// <summary>
    /// Components that create area (2D) properties or their parts; listed with the other 2D
    /// property components.
    /// </summary>
    public abstract class ggCreateProp2dAbstract : valroLixCompStructureAttributes
    {
        protected ggCreateProp2dAbstract(string sName, string sAbbreviation, string sDescription) : base(sName, sAbbreviation, sDescription) { }
        public override GH_Exposure Exposure { get { return GH_Exposure.quinary; } }
    }
}
