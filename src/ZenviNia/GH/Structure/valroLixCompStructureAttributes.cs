namespace ZenviNia.GH.Structure
{
    /// <summary>
    /// Components that create element attributes and properties (slab, wall, section, labels, springs).
    /// </summary>
    public abstract class valroLixCompStructureAttributes : valroLixComp
    {
        protected valroLixCompStructureAttributes(string sName, string sAbbreviation, string sDescription) : base(sName, sAbbreviation, sDescription, valroLix.mGHCat, valroLix.mGHSubCat + "Att") { }
    }
}
