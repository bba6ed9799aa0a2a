namespace ZenviNia.Structure.Props
{
    /// <summary>
    /// A thin-walled profile with depth and width.
    /// </summary>
    public interface IStructProfileTypPerim : IStructProfileTyp { }
}
