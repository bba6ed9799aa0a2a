namespace ZenviNia.Structure.Props
{
    /// <summary>
    /// An angle: web and flange thickness, root and edge radius.
    /// </summary>
    public interface IStructAngleProfile : IStructProfileTypPerim
    {
        double tw { get; }
        double tf { get; }
        double r { get; }
        double er { get; }
    }
}
