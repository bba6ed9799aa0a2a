namespace ZenviNia.Structure.GSA
{
    /// <summary>
    /// GSA element type.
    /// </summary>
    public enum GSAELEMTYPE { BEAM, CABLE, COLUMN, LINK, SPACER, STRUT, TIE }
}
