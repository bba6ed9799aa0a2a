namespace ZenviNia.Structure
{
    /// <summary>
    /// Kind of a coordinate system: cartesian, or one along a grid line.
    /// </summary>
    public enum STRUCTAXISTYPE { CART, LINE }
}
