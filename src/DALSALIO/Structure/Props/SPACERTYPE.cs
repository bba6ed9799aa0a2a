namespace ZenviNia.Structure.Props
{
    /// <summary>
    /// How a spacer keeps its nodes apart; written by name in PROP SPACER records.
    /// </summary>
    public enum SPACERTYPE { GEODESIC, FREE, BAR_END, ORTHOGONAL }
}
