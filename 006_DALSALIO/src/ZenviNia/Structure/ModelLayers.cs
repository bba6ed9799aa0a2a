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
    }
}
