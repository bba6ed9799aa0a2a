/*
 * Holds the base state for structural connection nodes: an entity index for an applied boundary
 * condition, and the list of member relations that attach to the node. STEP parsing, STEP output
 * and destruction all extend the structural item chain by this one condition link.
 */
using System;
using System.Collections.Generic;
using ZenviNia.Structure;

namespace ZenviNia.IFC
{
    public abstract class IfcStructuralConnection : IfcStructuralItem
    {
        /// <summary>
        /// mAppliedCondition stores the model index of the boundary condition, not the object. It
        /// stays 0 when no condition is given.
        /// </summary>
        internal int mAppliedCondition; protected IfcStructuralConnection() : base() { }
        /// <summary>
        /// Destruct checks this list, so a node with any member relations still in it cannot be
        /// removed.
        /// </summary>
        internal List<IfcRelConnectsStructuralMember> mConnectsStructuralMembers = new List<IfcRelConnectsStructuralMember>();
        protected IfcStructuralConnection(IfcStructuralConnection i) : base(i) { mAppliedCondition = i.mAppliedCondition; }
        internal IfcStructuralConnection(IfcStructuralAnalysisModel parent, IfcRepresentationItem rep, IfcBoundaryCondition bc, int id, List<int> index) : base(parent, rep, id, index)
        { if (bc != null) { mAppliedCondition = bc.Index; } }

        /// <summary>
        /// Reads the inherited item fields first, then exactly one link field for the condition.
        /// The order must match the field order that STPData writes.
        /// </summary>
        protected static void parseFields(IfcStructuralConnection c, List<string> arrFields, ref int ipos)
        {
            IfcStructuralItem.parseFields(c, arrFields, ref ipos);
            c.mAppliedCondition = UtilityIFC.Step.ParseLink(arrFields[ipos++]);
        }

        internal override string STPData()
        {
            return base.STPData() + StringTable.Get(11541) + UtilityIFC.Step.LinkToString(mAppliedCondition);
        }

        protected void setBoundaryCondition(IfcBoundaryCondition bc) { mAppliedCondition = bc.Index; }

        /// <summary>
        /// Returns false without destroying anything while member relations remain. Otherwise the
        /// result of the base destruction is passed back.
        /// </summary>
        public override bool Destruct(bool children){ if (mConnectsStructuralMembers.Count != 0) { return false; }
            bool b = base.Destruct(children);
            return b;
        }

    }
}
