namespace ZenviNia.GH.Structure
{
    /// <summary>
    /// Components that create point attributes (supports, springs, masses).
    /// </summary>
    public abstract class valroLixCompStructureAttributePoint : valroLixComp
    {
        protected valroLixCompStructureAttributePoint(string sName, string sAbbreviation, string sDescription) : base(sName, sAbbreviation, sDescription, valroLix.mGHCat, valroLix.mGHSubCat + "AttElementPoint") { }
    }
}
