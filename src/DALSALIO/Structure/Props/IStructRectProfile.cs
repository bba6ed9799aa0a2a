namespace ZenviNia.Structure.Props
{
    /// <summary>
    /// A solid rectangle.
    /// </summary>
    public interface IStructRectProfile : IStructProfileTyp { }
}
