namespace ZenviNia.Structure
{
    /// <summary>
    /// Base of the model objects defined by a geometry of their own (areas).
    /// </summary>
    public abstract class StructMergeableGeometry : StructObj
    {
        protected StructMergeableGeometry() { }
        protected StructMergeableGeometry(int id) : base(id) { }
        protected StructMergeableGeometry(IStructObj a) : base(a) { }
    }
}
