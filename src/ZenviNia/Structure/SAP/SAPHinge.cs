namespace ZenviNia.Structure.SAP
{
    /// <summary>
    /// A frame hinge property: held with the sections, but written to the hinge tables instead of
    /// as a frame section.
    /// </summary>
    public abstract class SAPHinge : SAPSect
    {
    }
}
