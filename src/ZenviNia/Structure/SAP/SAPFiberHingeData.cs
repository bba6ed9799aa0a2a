namespace ZenviNia.Structure.SAP
{
    /// <summary>
    /// One fiber of a fiber hinge: its material, area and position along the local 2 and 3 axes.
    /// </summary>
    public class SAPFiberHingeData
    {
        internal string Material;
        internal double Area, Coord2, Coord3;
    }
}
