namespace ZenviNia.GH.Structure
{
    /// <summary>
    /// Components that create materials and material parameters.
    /// </summary>
    public abstract class valroLixCompStructureAttributeMaterial : valroLixComp
    {
        protected valroLixCompStructureAttributeMaterial(string sName, string sAbbreviation, string sDescription) : base(sName, sAbbreviation, sDescription, valroLix.mGHCat, valroLix.mGHSubCat + "AttMaterial") { }
    }
}
