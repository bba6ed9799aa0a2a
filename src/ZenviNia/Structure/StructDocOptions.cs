namespace ZenviNia.Structure
{
    /// <summary>
    /// What the model draws in Rhino, and the tolerances it works to (model units).
    /// </summary>
    internal partial class StructDocOptions
    {
        internal bool optDrawNodes = true, optDrawCL = true, optDraw2DCL = true, optDraw3D, optDrawCLon3dLayer, optDraw3DbyLayer;
        internal bool optDrawLines = true, optDrawArea = true, optDrawDummy, optDrawDummyNodes, optDrawUnused, optDrawMeshElements, optSimpleProfiles;
        internal bool optExtrude2d, optExtrudeArea, optContourLayers;
        /// <summary>
        /// optMultipleModel: each model under a layer of its own; optDeleteExisting: an import
        /// replaces what is drawn.
        /// </summary>
        internal bool optMultipleModel, optDeleteExisting;
        /// <summary>
        /// Distance within which points coincide, and within which nodes are merged.
        /// </summary>
        internal double pointTol = 0.001, dNodeTol = 0.005;
    }
}
