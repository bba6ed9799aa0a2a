/*
 * Sets up a nonlinear static case in the analysis program to run under displacement control. A
 * monitored node's degree of freedom is pushed to a set displacement, instead of the full load
 * being applied.
 */
namespace ZenviNia.Structure.SAP
{
    using System.Runtime.CompilerServices;

    public class SAPDisplacementLoadApplicationControl : SAPFullLoadApplicationControl
    {
        internal bool mConjugateDisplacment;
        internal double mDisplacement;

        public SAPDisplacementLoadApplicationControl(bool conjugateDisp, double displacement, IStructNode monitor, DOF dof) : base(monitor, dof)
        {
            this.mConjugateDisplacment = conjugateDisp;
            this.mDisplacement = displacement;
        }

        internal override bool updateCOM(ETABSv1.cSapModel model, string lcName)
        {
            // Sends load-control code 2 with the stored displacement, using displacement type 1
            // when conjugate and 2 otherwise; the degree-of-freedom index is shifted by one as in
            // the base class.
            model.LoadCases.StaticNonlinear.SetLoadApplication(lcName, 2, this.mConjugateDisplacment ? 1 : 2, this.mDisplacement, 1, ((int) this.mDof) + 1, this.mMonitorPoint.Name, "");
            return true;
        }
    }
}
