/*
 * Holds the monitored node and degree of freedom for a nonlinear static case and, by default,
 * tells the analysis program to apply the full load; subclasses override updateCOM for other
 * control modes.
 */
namespace ZenviNia.Structure.SAP
{
    using System.Runtime.CompilerServices;

    public class SAPFullLoadApplicationControl
    {
        internal IStructNode mMonitorPoint;
        internal DOF mDof;

        public SAPFullLoadApplicationControl()
        {
        }

        public SAPFullLoadApplicationControl(IStructNode monitor, DOF dof)
        {
            this.mMonitorPoint = monitor;
            this.mDof = dof;
        }

        internal virtual bool updateCOM(ETABSv1.cSapModel model, string lcName)
        {
            // The enum is zero-based and the call numbers from 1, so U1 is sent as 1 and R3 as 6.
            model.LoadCases.StaticNonlinear.SetLoadApplication(lcName, 1, 1, 0.0, 1, ((int) this.mDof) + 1, this.mMonitorPoint.Name, "");
            return true;
        }

        public enum DOF
        {
            U1,
            U2,
            U3,
            R1,
            R2,
            R3
        }
    }
}
