namespace ZenviNia.Structure.Design
{
    /// <summary>
    /// Concrete frame design to ACI 318: the overwrites of its design items.
    /// </summary>
    public class SAPDesignConcreteACI318
    {
        public class DesignOverWrite : SAPDesignOverWrite { }
    }
}
