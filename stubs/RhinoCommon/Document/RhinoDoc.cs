// Stand-in for RhinoCommon's Rhino.RhinoDoc: the active document with its tables, tolerances and
// unit system, and the document events. No window: Views.Redraw does nothing. The host makes a
// document with RhinoDoc.Create() or RhinoDoc.Open(path); adding, changing and deleting objects
// and layers through the tables raises the events.
using System;
using Rhino.DocObjects;
using Rhino.DocObjects.Tables;

namespace Rhino
{
    public class DocumentEventArgs : EventArgs
    {
        internal DocumentEventArgs(RhinoDoc doc) { Document = doc; }
        public RhinoDoc Document { get; private set; }
    }

    public class DocumentOpenEventArgs : DocumentEventArgs
    {
        internal DocumentOpenEventArgs(RhinoDoc doc) : base(doc) { }
    }

    public class RhinoDoc
    {
        double m_tolerance = 0.001;
        UnitSystem m_units = UnitSystem.Meters;

        RhinoDoc()
        {
            Objects = new ObjectTable(this);
            Layers = new LayerTable(this);
            Views = new ViewTable();
            NamedConstructionPlanes = new NamedConstructionPlaneTable();
            InstanceDefinitions = new InstanceDefinitionTable();
            Layers.Add(new Layer { Name = "Default" });
        }

        public static RhinoDoc ActiveDoc { get; set; }

        /// <summary>The host's part: a new empty document (unit metres, tolerance 0.001), made active;
        /// raises NewDocument.</summary>
        public static RhinoDoc Create()
        {
            var doc = new RhinoDoc();
            ActiveDoc = doc;
            Raise(NewDocument, new DocumentEventArgs(doc));
            return doc;
        }
        /// <summary>The host's part: an empty document standing for the named file, made active;
        /// raises BeginOpenDocument and EndOpenDocument.</summary>
        public static RhinoDoc Open(string fileName)
        {
            var doc = new RhinoDoc();
            Raise(BeginOpenDocument, new DocumentOpenEventArgs(doc));
            ActiveDoc = doc;
            Raise(EndOpenDocument, new DocumentOpenEventArgs(doc));
            return doc;
        }

        public ObjectTable Objects { get; private set; }
        public LayerTable Layers { get; private set; }
        public ViewTable Views { get; private set; }
        public NamedConstructionPlaneTable NamedConstructionPlanes { get; private set; }
        public InstanceDefinitionTable InstanceDefinitions { get; private set; }

        public double ModelAbsoluteTolerance { get { return m_tolerance; } set { m_tolerance = value; Raise(DocumentPropertiesChanged, new DocumentEventArgs(this)); } }
        public double ModelAngleToleranceRadians { get; set; } = Math.PI / 180.0;
        public UnitSystem ModelUnitSystem { get { return m_units; } set { m_units = value; Raise(DocumentPropertiesChanged, new DocumentEventArgs(this)); } }

        /// <summary>
        /// Gives a fresh ObjectAttributes and reads nothing from the document, such as its current
        /// layer, unlike RhinoCommon, which fills in the document's default settings.
        /// </summary>
        public ObjectAttributes CreateDefaultAttributes() { return new ObjectAttributes(); }

        public static event EventHandler<DocumentEventArgs> NewDocument;
        public static event EventHandler<DocumentOpenEventArgs> BeginOpenDocument;
        public static event EventHandler<DocumentOpenEventArgs> EndOpenDocument;
        public static event EventHandler<DocumentEventArgs> DocumentPropertiesChanged;
        public static event EventHandler<LayerTableEventArgs> LayerTableEvent;
        public static event EventHandler<RhinoObjectEventArgs> AddRhinoObject;
        public static event EventHandler<RhinoObjectEventArgs> DeleteRhinoObject;
        public static event EventHandler<RhinoObjectEventArgs> UndeleteRhinoObject;
        public static event EventHandler<RhinoModifyObjectAttributesEventArgs> ModifyObjectAttributes;

        internal static void Raise<T>(EventHandler<T> handler, T args) where T : EventArgs { if (handler != null) handler(null, args); }
        internal void OnLayerTable(LayerTableEventArgs e) { Raise(LayerTableEvent, e); }
        internal void OnAdd(RhinoObject o) { Raise(AddRhinoObject, new RhinoObjectEventArgs(o)); }
        internal void OnDelete(RhinoObject o) { Raise(DeleteRhinoObject, new RhinoObjectEventArgs(o)); }
        internal void OnUndelete(RhinoObject o) { Raise(UndeleteRhinoObject, new RhinoObjectEventArgs(o)); }
        internal void OnModify(RhinoModifyObjectAttributesEventArgs e) { Raise(ModifyObjectAttributes, e); }
    }
}

namespace Rhino.DocObjects.Tables
{
    /// <summary>No views are drawn.</summary>
    public class ViewTable
    {
        public void Redraw() { }
    }
}
