namespace ZenviNia.Structure.Design
{
    /// <summary>
    /// Concrete design attributes given to the frames of a section.
    /// </summary>
    public class SAPDesignConcreteElementAtts
    {
    }
}
