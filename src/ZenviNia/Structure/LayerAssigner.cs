using Rhino;
using Rhino.DocObjects;

namespace ZenviNia.Structure
{
    /// <summary>
    /// Puts the Rhino document in order for a model read in.
    /// </summary>
    internal static class LayerAssigner
    {
        /// <summary>
        /// Clears the drawing an earlier import left on layer (and the layers below it), so that
        /// the model is drawn afresh.
        /// </summary>
        internal static void createWorkSessionPreview(StructureAnalysisModel model, Layer layer, RhinoDoc doc)
        {
            model.layers.Empty(doc, layer);
            model.layers.modificationAutoCommit = false;
        }
    }
}
