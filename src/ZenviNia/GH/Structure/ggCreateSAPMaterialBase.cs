namespace ZenviNia.GH.Structure
{
    /// <summary>
    /// Components that create an analysis-program material.
    /// </summary>
    public abstract class ggCreateSAPMaterialBase : valroLixCompStructureAttributeMaterial
    {
        protected ggCreateSAPMaterialBase(string sName, string sAbbreviation, string sDescription) : base(sName, sAbbreviation, sDescription) { }
    }
}
