namespace ZenviNia.Structure
{
    /// <summary>
    /// A construction line of the model.
    /// </summary>
    public interface IStructLine : IStructObj
    {
        int ID { get; }
    }
}
