using System.Linq;

namespace ZenviNia.Structure.SAP
{
    /// <summary>
    /// A fiber hinge with deformation-controlled behaviour in the axial force and the two moments
    /// it acts in.
    /// </summary>
    public class SAPHingeDefinitionFiberDeformation : SAPHingeDefinitionFiber
    {
        internal bool mP = true, mM2 = true, mM3 = true;
        internal string Behaviour = "";

        /// <summary>
        /// The degrees of freedom joined by '-', e.g. "P-M2-M3" or "M3".
        /// </summary>
        internal string DOFTypeString()
        {
            return string.Join("-", new[] { mP ? "P" : null, mM2 ? "M2" : null, mM3 ? "M3" : null }.Where(s => s != null));
        }
    }
}
