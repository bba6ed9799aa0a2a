namespace ZenviNia.Structure.Props
{
    /// <summary>
    /// A channel: web and flange thickness, root and edge radius.
    /// </summary>
    public interface IStructChannelProfile : IStructProfileTypPerim
    {
        double tw { get; }
        double tf { get; }
        double r { get; }
        double er { get; }
    }
}
