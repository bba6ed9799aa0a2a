namespace ZenviNia.Structure.Design
{
    /// <summary>
    /// Steel frame design to AS 4100: the overwrites of its design items.
    /// </summary>
    public class SAPDesignSteelAS4100
    {
        public class DesignOverWrite : SAPDesignOverWrite { }
    }
}
