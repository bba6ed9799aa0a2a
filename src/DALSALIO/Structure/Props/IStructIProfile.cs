namespace ZenviNia.Structure.Props
{
    /// <summary>
    /// An I section: web and flange thickness, root and edge radius.
    /// </summary>
    public interface IStructIProfile : IStructProfileTypPerim
    {
        double tw { get; }
        double tf { get; }
        double r { get; }
        double er { get; }
    }
}
