namespace ZenviNia.Structure.StructLoads
{
    /// <summary>
    /// The axes a load is given in: global, the element's local axes, a named coordinate system,
    /// or along the element.
    /// </summary>
    public enum AxisReference { GLOBAL, LOCAL, AXIS, ELEMENT }
}
