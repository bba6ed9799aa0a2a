namespace ZenviNia.Structure.Props
{
    /// <summary>
    /// How a spacer's leg length is given; written by name in PROP SPACER records.
    /// </summary>
    public enum SPACERLENGTHTYPE { RATIO, ABSOLUTE }
}
