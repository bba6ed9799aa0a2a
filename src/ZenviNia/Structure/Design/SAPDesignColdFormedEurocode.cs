namespace ZenviNia.Structure.Design
{
    /// <summary>
    /// Cold-formed steel design to Eurocode 3: the overwrites of its design items.
    /// </summary>
    public class SAPDesignColdFormedEurocode
    {
        public class DesignOverWrite : SAPDesignOverWrite { }
    }
}
