using System.Collections.Generic;
using Rhino;
using Rhino.Geometry;

namespace ZenviNia.Structure
{
    /// <summary>
    /// What a model shows beside its drawing (StructureModel.mModelPointsModelView): labels of its
    /// nodes, elements and names, connectivity contours, and the orientation frames of its
    /// elements while Enabled. Headless: the choices and what they cover are kept, nothing is drawn.
    /// </summary>
    internal class StructModelView
    {
        readonly StructureModel mModel;
        internal bool Enabled, mElemLabels, mNameLabels, mConnectivity;
        /// <summary>
        /// The orientation frames shown, one an element (ssiModelCmds.updateElemOrients).
        /// </summary>
        internal List<Plane> mElems = new List<Plane>();
        /// <summary>
        /// Ids of the nodes whose labels are shown.
        /// </summary>
        internal List<int> mNodeLabels = new List<int>();

        internal StructModelView(StructureModel model)
        {
            mModel = model;
        }

        /// <summary>
        /// On labels every node the model holds now; off labels none.
        /// </summary>
        internal void setMakeVisNodeLabels(bool on)
        {
            mNodeLabels.Clear();
            if (on)
                foreach (FrameSection node in mModel.ModelRegistry.Nodes)
                    mNodeLabels.Add(node.ID);
        }

        internal void setMakeVisElemLabels(bool on) { mElemLabels = on; }
        internal void setMakeVisLabels(bool on) { mNameLabels = on; }
        internal void setMakeVisConnectivity(bool on) { mConnectivity = on; }

        /// <summary>
        /// A deleted node's label goes with it; redraw redraws the document.
        /// </summary>
        internal void deleteLinkedNode(int id, bool redraw)
        {
            mNodeLabels.Remove(id);
            if (redraw && RhinoDoc.ActiveDoc != null)
                RhinoDoc.ActiveDoc.Views.Redraw();
        }
    }
}
