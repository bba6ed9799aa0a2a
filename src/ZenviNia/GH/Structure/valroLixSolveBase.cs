namespace ZenviNia.GH.Structure
{
    /// <summary>
    /// Components that run work in the analysis program or on its files, only when enabled.
    /// </summary>
    public abstract class valroLixSolveBase : valroLixComp
    {
        /// <summary>
        /// Set once the component has been enabled by its input; it then stays enabled.
        /// </summary>
        internal bool mEnabled = false;
        protected valroLixSolveBase(string sName, string sAbbreviation, string sDescription, string sCategory, string sSubCategory) : base(sName, sAbbreviation, sDescription, sCategory, sSubCategory) { }
    }
}
