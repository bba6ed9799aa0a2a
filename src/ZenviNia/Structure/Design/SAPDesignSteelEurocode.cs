namespace ZenviNia.Structure.Design
{
    /// <summary>
    /// Steel frame design to Eurocode 3: the overwrites of its design items.
    /// </summary>
    public class SAPDesignSteelEurocode
    {
        public class DesignOverWrite : SAPDesignOverWrite { }
    }
}
