namespace ZenviNia.Structure.SAP
{
    /// <summary>
    /// A point mass: translational masses in directions 1 to 3 (directions 2 and 3 start equal to
    /// 1) and mass moments of inertia about them, in the local axes of the point when
    /// LocalCoordinates, else globally.
    /// </summary>
    public class SAPPointMass
    {
        internal double MassTranslation1, MassTranslation2, MassTranslation3, MassMomentInertia1, MassMomentInertia2, MassMomentInertia3;
        internal bool LocalCoordinates;

        public SAPPointMass(double mass)
        {
            MassTranslation1 = MassTranslation2 = MassTranslation3 = mass;
        }
    }
}
