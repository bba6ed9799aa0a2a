/*
 * Provides the common base for structural analysis items such as members and connections.
 * Construction assigns the item to the first group of a structural analysis model, sets a fallback
 * name and the numeric id, and ensures structural units exist. It also exposes the id, a Guid view
 * of GlobalId and a fixed Dummy flag through the IStructObj members. Lookup helpers walk the
 * item's assignments to find its analysis model or its physical element.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Security.Permissions;
using Rhino.Geometry;
using ZenviNia;
using ZenviNia.Structure;

namespace ZenviNia.IFC
{
    public abstract class IfcStructuralItem : IfcProduct, IStructObj, ISerializable, IDisposable
    {
        internal int mID; protected IfcStructuralItem() : base() { }
        internal List<IfcRelConnectsStructuralActivity> mAssignedStructuralActivity = new List<IfcRelConnectsStructuralActivity>();
        protected IfcStructuralItem(IfcStructuralItem p) : base(p) { }
        /// <summary>
        /// Both constructors do the same work and differ only in whether the representation is an
        /// item or an already built IfcRepresentation, which is wrapped in a product definition
        /// shape.
        /// </summary>
        internal IfcStructuralItem(IfcStructuralAnalysisModel parent, IfcRepresentationItem rep, int id, List<int> index) : base(parent.model, null, null, rep, index)
        {
            parent.IsGroupedBy[0].Assign(this);
            // When Name is empty, the id text becomes the name; for example, id 42 gives Name
            // "42".
            if (string.IsNullOrEmpty(Name)) { Name = id.ToString(); } else if (!string.IsNullOrEmpty(Description)) { Description = id.ToString(); }
            mID = id; model.Units.EnsureStructuralUnits();
        }

        internal IfcStructuralItem(IfcStructuralAnalysisModel parent, IfcRepresentation rep, int id, List<int> index) : base(parent.model, null, null, new IfcProductDefinitionShape("", "", rep, null, index), index)
        {
            parent.IsGroupedBy[0].Assign(this);
            if (string.IsNullOrEmpty(Name)) { Name = id.ToString(); } else if (!string.IsNullOrEmpty(Description)) { Description = id.ToString(); }
            mID = id; model.Units.EnsureStructuralUnits();
        }

        protected static void parseFields(IfcStructuralItem i, List<string> arrFields, ref int ipos)
        {
            IfcProduct.parseFields(i, arrFields, ref ipos);
        }

        public int ID { get { return mID; } set { mID = value; } }

        /// <summary>
        /// Converts between the Guid and GlobalId through GuidEncoder, so setting Uuid replaces
        /// GlobalId.
        /// </summary>
        public Guid Uuid { get { return GuidEncoder.Decode(GlobalId); } set { GlobalId = GuidEncoder.Encode(value); } }

        /// <summary>
        /// Always false; assignments to it are ignored.
        /// </summary>
        public bool Dummy { get { return false; } set { } }


        /// <summary>
        /// The serialization constructor restores no state; GetObjectData writes only the ToString
        /// text under one key.
        /// </summary>
        public IfcStructuralItem(SerializationInfo info, StreamingContext context) { }
        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue(StringTable.Get(16399), ToString());
        }

        /// <summary>
        /// Returns true whatever Destruct reports. The parameterless overload does nothing and also
        /// returns true.
        /// </summary>
        public virtual bool deleteObj(bool removeHigher) { Destruct(removeHigher); return true; }

        public void Dispose() { }

        public virtual bool deleteObj() { return true; }

        public override IfcStructuralAnalysisModel FindStructAnalysisModel(bool strict)
        {
            // The inner while runs at most once per assignment, since ra is cleared after a single
            // check. The first group assignment whose group is an analysis model wins.
            for (int i = 0; i < assignments.Count; i++)
            { IfcRelAssignsToGroup ra = assignments[i] as IfcRelAssignsToGroup; while (ra != null)
                { IfcStructuralAnalysisModel m = ra.RelatingGroup as IfcStructuralAnalysisModel; if (m != null) { return m; } ra = null; } }
            // When strict is false the base lookup is called with strict set to false as well.
            return strict ? null : base.FindStructAnalysisModel(false);
        }

        public override IfcStructuralAnalysisModel CreateOrFindStructAnalysisModel()
        {
            for (int i = 0; i < assignments.Count; i++)
            { IfcRelAssignsToGroup ra = assignments[i] as IfcRelAssignsToGroup; while (ra != null)
                { IfcStructuralAnalysisModel m = ra.RelatingGroup as IfcStructuralAnalysisModel; if (m != null) { return m; } ra = null; } }
            return base.CreateOrFindStructAnalysisModel();
        }

        /// <summary>
        /// Returns the relating product of the first product assignment that is an IfcElement, or
        /// null if there is none.
        /// </summary>
        internal virtual IfcElement getPhysical()
        {
            foreach (IfcRelAssigns a in assignments)
            {
                IfcRelAssignsToProduct r = a as IfcRelAssignsToProduct;
                if (r == null) { continue; }
                IfcElement e = r.RelatingProduct as IfcElement;
                if (e == null) { continue; }
                return e;
            }
            return null;
        }
    }
}
