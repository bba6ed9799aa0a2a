namespace ZenviNia.Structure.Props
{
    /// <summary>
    /// Point of a section placed on the element's centre line; UNKNOWN takes the section's own.
    /// </summary>
    public enum InsertPoint { UNKNOWN, CENTROID, TOPLEFT, TOPMID, TOPRIGHT, MIDLEFT, MID, MIDRIGHT, BOTLEFT, BOTMID, BOTRIGHT }
}
