namespace ZenviNia.GH.Structure
{
    /// <summary>
    /// Components that create or decompose model elements (points, frames, areas, grids, stages).
    /// </summary>
    public abstract class valroLixCompStructureElement : valroLixComp
    {
        protected valroLixCompStructureElement(string sName, string sAbbreviation, string sDescription) : base(sName, sAbbreviation, sDescription, valroLix.mGHCat, valroLix.mGHSubCat + "Elem") { }
    }
}
