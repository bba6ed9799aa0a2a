namespace ZenviNia.Structure.Design
{
    /// <summary>
    /// Steel frame design to NZS 3404: the overwrites of its design items.
    /// </summary>
    public class SAPDesignSteelNZ3404
    {
        public class DesignOverWrite : SAPDesignOverWrite { }
    }
}
