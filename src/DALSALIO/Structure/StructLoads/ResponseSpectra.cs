namespace ZenviNia.Structure.StructLoads
{
    /// <summary>
    /// A response spectrum function of a model, known to load cases by its name.
    /// </summary>
    public abstract class ResponseSpectra : StructObj
    {
        protected ResponseSpectra(int id, string name) : base(id, name) { }
    }
}
