namespace ZenviNia.Structure.Elements
{
    /// <summary>
    /// A shell (area) finite element.
    /// </summary>
    public interface IStructFiniteElement : IStructElement { }
}
