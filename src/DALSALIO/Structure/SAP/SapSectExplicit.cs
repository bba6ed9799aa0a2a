/*
 * Adds nothing to SAPSect; it behaves exactly as its base.
 */
namespace ZenviNia.Structure.SAP
{
    public class SapSectExplicit : SAPSect
    {
        public SapSectExplicit()
        {
        }
    }
}
