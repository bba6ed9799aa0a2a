using System.Collections.Generic;
using ETABSv1;
using ZenviNia.Structure.SAP;

namespace ZenviNia.Structure
{
    /// <summary>
    /// A change to a model: assign a hinge to a frame.
    /// </summary>
    public class AssignHinge : ModifyModel
    {
        internal SAPFrame Frame;
        internal SAPHingeAssign Assignment;

        internal override void ApplyToModel(cSapModel sapModel, double firstFactor, double secondFactor, ref string message)
        {
            FrameHingeAssignTable t = new FrameHingeAssignTable(sapModel);
            t.WriteHingeAssignments(Frame, new List<SAPHingeAssign>() { Assignment }, firstFactor);
            t.WriteToDatabase(true);
        }
    }
}
