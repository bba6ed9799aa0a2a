namespace ZenviNia.Structure.Design
{
    /// <summary>
    /// Concrete frame design to Eurocode 2: the overwrites of its design items.
    /// </summary>
    public class SAPDesignConcreteEurocode
    {
        public class DesignOverWrite : SAPDesignOverWrite { }
    }
}
