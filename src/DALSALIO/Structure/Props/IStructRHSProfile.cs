namespace ZenviNia.Structure.Props
{
    /// <summary>
    /// A rectangular hollow section: web and flange thickness, corner radius.
    /// </summary>
    public interface IStructRHSProfile : IStructProfileTypPerim
    {
        double tw { get; }
        double tf { get; }
        double r { get; }
    }
}
