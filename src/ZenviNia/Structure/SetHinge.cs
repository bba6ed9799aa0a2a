using ETABSv1;
using ZenviNia.Structure.SAP;

namespace ZenviNia.Structure
{
    /// <summary>
    /// A change to a model: define a hinge property.
    /// </summary>
    public class SetHinge : ModifyModel
    {
        internal SAPHinge Hinge;

        internal override void ApplyToModel(cSapModel sapModel, double firstFactor, double secondFactor, ref string message)
        {
            HingeAssignments h = new HingeAssignments(sapModel, firstFactor, secondFactor);
            h.AddHinge(Hinge);
            h.ApplyHinges(sapModel);
        }
    }
}
