namespace ZenviNia.Structure.SAP
{
    /// <summary>
    /// A hinge property placed on a frame at a relative or absolute distance from its start.
    /// </summary>
    public class SAPHingeAssign
    {
        internal SAPHinge mHingeProp;
        internal ETABSv1.eHingeLocationType mDistType = ETABSv1.eHingeLocationType.LocationRelative;
        internal double mDistance;
    }
}
