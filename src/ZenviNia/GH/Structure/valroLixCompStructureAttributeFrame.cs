namespace ZenviNia.GH.Structure
{
    /// <summary>
    /// Components that create frame section properties and their parameters.
    /// </summary>
    public abstract class valroLixCompStructureAttributeFrame : valroLixComp
    {
        protected valroLixCompStructureAttributeFrame(string sName, string sAbbreviation, string sDescription) : base(sName, sAbbreviation, sDescription, valroLix.mGHCat, valroLix.mGHSubCat + "AttPropFrame") { }
    }
}
