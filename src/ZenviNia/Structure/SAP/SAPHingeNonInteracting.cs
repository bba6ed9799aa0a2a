namespace ZenviNia.Structure.SAP
{
    /// <summary>
    /// A hinge acting in one degree of freedom, force or deformation controlled (mHingeControl is
    /// a SAPNonInteractingHingeForceControl or a SAPNonInteractingHingeDeformationControl).
    /// </summary>
    public class SAPHingeNonInteracting : SAPHinge
    {
        public enum DOFTYPE { Axial, Shear_V2, Shear_V3, Torsion, Moment_M2, Moment_M3 }
        internal DOFTYPE mDOFType;
        internal object mHingeControl;

        /// <summary>
        /// True for the force degrees of freedom (axial, shears), false for the moments.
        /// </summary>
        internal bool IsForceHinge()
        {
            return mDOFType <= DOFTYPE.Shear_V3;
        }
    }
}
