namespace ZenviNia.GH.Structure
{
    /// <summary>
    /// Components that act on the whole model or its file (import, model options).
    /// </summary>
    public abstract class valroLixCompProject : valroLixComp
    {
        protected valroLixCompProject(string sName, string sAbbreviation, string sDescription) : base(sName, sAbbreviation, sDescription, valroLix.mGHCat, valroLix.mGHSubCat) { }
    }
}
