using System;

namespace ZenviNia.Structure
{
    /// <summary>
    /// The model: its data store, tolerances and Rhino layers. StructureAnalysisModel adds the
    /// link to the analysis program.
    /// </summary>
    public class StructureModel
    {
        /// <summary>
        /// Drawing options and tolerances of the document, shared by every model.
        /// </summary>
        internal static StructDocOptions DesignModel = new StructDocOptions();
        /// <summary>
        /// Name of the model's parent layer, prefix of its object names, and user-string key of
        /// the records kept on Rhino objects.
        /// </summary>
        internal static string mLayerName = StringTable.Get(11445), mUserStringKey = StringTable.Get(11445);
        /// <summary>
        /// Prefix of the names of objects made by Grasshopper components.
        /// </summary>
        internal static string VIRTUALGHPREFIX = StringTable.Get(9360);

        internal ModelData ModelRegistry;
        internal ModelLayers layers = new ModelLayers();
        /// <summary>
        /// valroLixUtil's settings of the model: the Grasshopper document it serves, whether a solve
        /// starts a new analysis model, copies its summary to the clipboard, and names objects by id.
        /// </summary>
        internal ulong ID;
        internal bool NewModel, ClipboardSummary, UpdateTags = true;
        /// <summary>
        /// What the model shows beside its drawing: labels, contours, orientation frames.
        /// </summary>
        internal StructModelView mModelPointsModelView;
        internal string Name = "";
        internal double dPointTol = 0.001;
        /// <summary>
        /// Cosine of the angle tolerance: directions closer than this are parallel.
        /// </summary>
        internal double dPI = Math.Cos(Math.PI / 180.0);
        /// <summary>
        /// Names objects with an "x" before the id when set.
        /// </summary>
        internal bool mUsePrefixedNames = true;
        /// <summary>
        /// Largest difference of section ids along one tapered run of elements.
        /// </summary>
        internal int mStartId = 1;
        /// <summary>
        /// Section geometry is moved so that its centroid lies on the member line.
        /// </summary>
        internal bool mEnabled = true;
        /// <summary>
        /// The unit scale last read from a model file, and the tolerance an import works to.
        /// </summary>
        internal ScaleFactors mUnitScale = new ScaleFactors();
        internal double mImportTolerance;
        /// <summary>
        /// Output folder and file name of the last IFC conversion, as getNormalized gives them.
        /// </summary>
        internal string mSettingsMembraneBoundsMin = "", mSettingsMembraneBoundsMax = "";
        /// <summary>
        /// Names given in IFC to materials and to profiles, by lower-case model name.
        /// </summary>
        internal System.Collections.Generic.Dictionary<string, string> mAttributesMapping = new System.Collections.Generic.Dictionary<string, string>(),
            mEntitiesMapping = new System.Collections.Generic.Dictionary<string, string>();
        static int sUnique;

        /// <summary>
        /// The SID with tag set to a value no other call gave: group and a running number.
        /// </summary>
        internal static string unique(string sid, string tag, string group)
        {
            return TextTools.setTag(sid, tag, group + ++sUnique);
        }

        /// <summary>
        /// The path with either slash as this system's separator, trimmed when trim is set; ""
        /// for none.
        /// </summary>
        internal static string getNormalized(string path, bool trim)
        {
            if (path == null)
                return "";
            path = path.Replace('\\', System.IO.Path.DirectorySeparatorChar).Replace('/', System.IO.Path.DirectorySeparatorChar);
            return trim ? path.Trim() : path;
        }

        /// <summary>
        /// tol: distance within which a point is an existing node, in model units.
        /// </summary>
        internal StructureModel(double tol)
        {
            ModelRegistry = new ModelData(this, tol);
            mModelPointsModelView = new StructModelView(this);
        }

        /// <summary>
        /// Factors between the analysis program's units and model units: length, force, mass per
        /// volume and stress.
        /// </summary>
        internal static class ImportState
        {
            /// <summary>
            /// The layer the model's drawing from an earlier import is on (its top layer); null
            /// when there is none.
            /// </summary>
            internal static Rhino.DocObjects.Layer PreviewLayer { get { return GGRhino.GGRhino.findLayer(mLayerName, null, false); } }
        }

        internal class ScaleFactors
        {
            internal double LengthFactor = 1, ForceFactor = 1, MassFactor = 1, StressFactor = 1;
        }
    }
}
