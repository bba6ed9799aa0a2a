namespace ZenviNia.Structure.SAP
{
    /// <summary>
    /// Marks a force-controlled hinge: its table row holds the hinge name only, the program's
    /// defaults giving the rest.
    /// </summary>
    public class SAPNonInteractingHingeForceControl
    {
    }
}
