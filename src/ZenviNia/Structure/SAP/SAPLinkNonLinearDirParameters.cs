namespace ZenviNia.Structure.SAP
{
    /// <summary>
    /// Parameters of one degree of freedom of a nonlinear link: effective stiffness and damping,
    /// and whether it is nonlinear.
    /// </summary>
    public class SAPLinkNonLinearDirParameters
    {
        public double Ke, Ce;
        public bool NonLinear;

        public SAPLinkNonLinearDirParameters() { }
        public SAPLinkNonLinearDirParameters(double ke, double ce, bool nonLinear) { Ke = ke; Ce = ce; NonLinear = nonLinear; }
    }
}
