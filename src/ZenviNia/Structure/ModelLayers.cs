using Rhino;
using Rhino.DocObjects;

namespace ZenviNia.Structure
{
    /// <summary>
    /// The Rhino layers the model draws on, under its parent layer; each is made when first
    /// asked for.
    /// </summary>
    internal class ModelLayers
    {
        internal Layer Parent { get { return GGRhino.GGRhino.findLayer(StructureModel.mLayerName, null, true); } }
        internal Layer mLayerNodes { get { return GGRhino.GGRhino.findLayer("Nodes", Parent, true); } }
        internal Layer mLayerLines { get { return GGRhino.GGRhino.findLayer("Lines", Parent, true); } }
        internal Layer m_cl_2d { get { return GGRhino.GGRhino.findLayer("Centre lines", Parent, true); } }
        internal Layer m_polyLine { get { return GGRhino.GGRhino.findLayer("Polylines", Parent, true); } }
        internal Layer m_3d { get { return GGRhino.GGRhino.findLayer("3D", Parent, true); } }
        /// <summary>
        /// Set once initialiseSubLayers has made the layers; a reset of the model clears it.
        /// </summary>
        internal bool modificationAutoCommit;

        /// <summary>
        /// The top layer name (made when missing if create is set); null when there is no such
        /// layer. Its objects stay: a reset (UpdateDisplayState) deletes drawings only when asked.
        /// </summary>
        internal Layer ParentLayer(RhinoDoc doc, string name, bool create)
        {
            return GGRhino.GGRhino.findLayer(name, null, create);
        }

        /// <summary>
        /// Deletes every object on layer p or on a layer below it.
        /// </summary>
        internal void Empty(RhinoDoc doc, Layer p)
        {
            if (p == null || doc == null)
                return;
            foreach (RhinoObject o in doc.Objects.GetObjectList(new ObjectEnumeratorSettings { HiddenObjects = true }))
            {
                string path = doc.Layers[o.Attributes.LayerIndex]?.FullPath ?? "";
                if (path == p.FullPath || path.StartsWith(p.FullPath + "::"))
                    doc.Objects.Delete(o, true);
            }
        }

        /// <summary>
        /// Makes the layers the model draws on, with the 3D layer of each of its sections when
        /// sections is set; clear first empties the parent layer.
        /// </summary>
        internal void initialiseSubLayers(RhinoDoc doc, StructureModel model, bool sections, bool clear)
        {
            if (clear)
                Empty(doc, ParentLayer(doc, StructureModel.mLayerName, true));
            foreach (Layer l in new[] { mLayerNodes, mLayerLines, m_cl_2d, m_polyLine, m_3d })
                if (l == null)
                    return;
            if (sections)
                foreach (SAP.SAPSect s in model.ModelRegistry.Sections)
                    s.get3DLayer();
            modificationAutoCommit = true;
        }
    }
}
