// Stand-in for RhinoCommon's document objects (Rhino.DocObjects: RhinoObject, PointObject,
// ObjectAttributes, ObjectEnumeratorSettings, the object event args) and the object table
// (Rhino.DocObjects.Tables.ObjectTable). Objects keep a copy of the geometry added; deleted
// objects are kept for Undelete.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using Color = System.Drawing.Color;
using System.Linq;
using Rhino.Geometry;

namespace Rhino.DocObjects
{
    /// <summary>
    /// Keeps document objects in one list held by ObjectTable. Each Add method copies valid
    /// geometry, wraps it in a RhinoObject (a PointObject for points) with a fresh Guid, and passes
    /// it to the document's OnAdd. Deleting, hiding and selecting only set flags on the object, so
    /// Find and GetObjectList filter on those flags and the list itself never shrinks. Attributes
    /// are duplicated on the way in, on each read and for the modify event, so an object's
    /// attributes change only through ModifyAttributes, which hands the document copies of the old
    /// and new sets.
    /// </summary>
    public enum ObjectType { None = 0, Point = 1, Curve = 4, Brep = 16, Mesh = 32, Extrusion = 1073741824 }
    public enum ObjectColorSource { ColorFromLayer = 0, ColorFromObject = 1, ColorFromMaterial = 2, ColorFromParent = 3 }

    public class ObjectAttributes
    {
        NameValueCollection m_strings = new NameValueCollection();
        public string Name { get; set; }
        public int LayerIndex { get; set; }
        public Color ObjectColor { get; set; } = Color.Black;
        public ObjectColorSource ColorSource { get; set; }
        public bool SetUserString(string key, string value)
        {
            if (key == null) return false;
            if (value == null) m_strings.Remove(key); else m_strings[key] = value;
            return true;
        }
        public string GetUserString(string key) { return key == null ? null : m_strings[key]; }
        public ObjectAttributes Duplicate()
        {
            var a = (ObjectAttributes)MemberwiseClone();
            a.m_strings = new NameValueCollection(m_strings);
            return a;
        }
    }

    public class RhinoObject
    {
        internal ObjectAttributes m_attributes;
        internal bool m_deleted, m_hidden, m_selected;
        internal RhinoObject(GeometryBase geometry, ObjectAttributes attributes)
        {
            Id = Guid.NewGuid();
            Geometry = geometry;
            m_attributes = (attributes ?? new ObjectAttributes()).Duplicate();
        }
        public Guid Id { get; private set; }
        public GeometryBase Geometry { get; internal set; }
        /// <summary>A copy: changes take effect through ObjectTable.ModifyAttributes.</summary>
        public ObjectAttributes Attributes { get { return m_attributes.Duplicate(); } }
        public ObjectType ObjectType
        {
            get
            {
                return Geometry is Point ? ObjectType.Point : Geometry is Curve ? ObjectType.Curve : Geometry is Brep ? ObjectType.Brep
                    : Geometry is Mesh ? ObjectType.Mesh : Geometry is Extrusion ? ObjectType.Extrusion : ObjectType.None;
            }
        }
        public int Select(bool on) { if (m_deleted || m_hidden) return 0; m_selected = on; return on ? 2 : 0; }
    }

    public class PointObject : RhinoObject
    {
        internal PointObject(Point point, ObjectAttributes attributes) : base(point, attributes) { }
        public Point PointGeometry { get { return (Point)Geometry; } }
    }

    /// <summary>Which objects GetObjectList returns: hidden objects only when HiddenObjects is set.
    /// There are no lights or grips here.</summary>
    /// <summary>A reference to a document object, as a getter returns it.</summary>
    public class ObjRef
    {
        readonly RhinoObject m_object;
        public ObjRef(RhinoObject obj) { m_object = obj; }
        public RhinoObject Object() { return m_object; }
    }

    public class ObjectEnumeratorSettings
    {
        public bool HiddenObjects { get; set; }
        public bool IncludeLights { get; set; }
        public bool IncludeGrips { get; set; }
    }

    public class RhinoObjectEventArgs : EventArgs
    {
        internal RhinoObjectEventArgs(RhinoObject obj) { TheObject = obj; }
        public RhinoObject TheObject { get; private set; }
    }

    public class RhinoModifyObjectAttributesEventArgs : EventArgs
    {
        internal RhinoModifyObjectAttributesEventArgs(RhinoDoc doc, RhinoObject obj, ObjectAttributes oldAttributes, ObjectAttributes newAttributes)
        {
            Document = doc; RhinoObject = obj; OldAttributes = oldAttributes; NewAttributes = newAttributes;
        }
        public RhinoDoc Document { get; private set; }
        public RhinoObject RhinoObject { get; private set; }
        public ObjectAttributes OldAttributes { get; private set; }
        public ObjectAttributes NewAttributes { get; private set; }
    }
}

namespace Rhino.DocObjects.Tables
{
    public class ObjectTable
    {
        readonly RhinoDoc m_doc;
        readonly List<RhinoObject> m_objects = new List<RhinoObject>();
        internal ObjectTable(RhinoDoc doc) { m_doc = doc; }

        Guid Add(RhinoObject o)
        {
            m_objects.Add(o);
            m_doc.OnAdd(o);
            return o.Id;
        }
        public Guid AddPoint(Point3d point) { return AddPoint(point, null); }
        public Guid AddPoint(Point3d point, ObjectAttributes attributes) { return AddGeometry(new Point(point), attributes); }
        public Guid AddCurve(Curve curve) { return AddCurve(curve, null); }
        public Guid AddCurve(Curve curve, ObjectAttributes attributes) { return AddGeometry(curve, attributes); }
        public Guid AddBrep(Brep brep) { return AddBrep(brep, null); }
        public Guid AddBrep(Brep brep, ObjectAttributes attributes) { return AddGeometry(brep, attributes); }
        public Guid AddMesh(Mesh mesh) { return AddMesh(mesh, null); }
        public Guid AddMesh(Mesh mesh, ObjectAttributes attributes) { return AddGeometry(mesh, attributes); }
        public Guid AddExtrusion(Extrusion extrusion) { return AddExtrusion(extrusion, null); }
        public Guid AddExtrusion(Extrusion extrusion, ObjectAttributes attributes) { return AddGeometry(extrusion, attributes); }
        Guid AddGeometry(GeometryBase g, ObjectAttributes attributes)
        {
            if (g == null || !g.IsValid) return Guid.Empty;
            g = g.Duplicate();
            return Add(g is Point ? new PointObject((Point)g, attributes) : new RhinoObject(g, attributes));
        }

        public RhinoObject Find(Guid objectId) { return m_objects.FirstOrDefault(o => o.Id == objectId && !o.m_deleted); }

        public bool Delete(Guid objectId, bool quiet) { return Delete(Find(objectId), quiet); }
        public bool Delete(RhinoObject obj, bool quiet)
        {
            if (obj == null || obj.m_deleted) return false;
            obj.m_deleted = true; obj.m_selected = false;
            m_doc.OnDelete(obj);
            return true;
        }
        /// <summary>Brings a deleted object back; raises UndeleteRhinoObject.</summary>
        public bool Undelete(Guid objectId)
        {
            var o = m_objects.FirstOrDefault(x => x.Id == objectId && x.m_deleted);
            if (o == null) return false;
            o.m_deleted = false;
            m_doc.OnUndelete(o);
            return true;
        }

        public bool Show(Guid objectId, bool ignoreLayerMode) { return Show(Find(objectId), ignoreLayerMode); }
        public bool Show(RhinoObject obj, bool ignoreLayerMode) { if (obj == null) return false; obj.m_hidden = false; return true; }
        public bool Hide(Guid objectId, bool ignoreLayerMode) { return Hide(Find(objectId), ignoreLayerMode); }
        public bool Hide(RhinoObject obj, bool ignoreLayerMode) { if (obj == null) return false; obj.m_hidden = true; obj.m_selected = false; return true; }

        public bool Select(Guid objectId) { var o = Find(objectId); return o != null && o.Select(true) != 0; }
        public int UnselectAll() { int n = 0; foreach (var o in m_objects.Where(o => o.m_selected)) { o.m_selected = false; n++; } return n; }

        public IEnumerable<RhinoObject> GetObjectList(ObjectEnumeratorSettings settings)
        {
            return m_objects.Where(o => !o.m_deleted && (settings.HiddenObjects || !o.m_hidden)).ToList();
        }

        /// <summary>Raises ModifyObjectAttributes with the old and new attributes.</summary>
        public bool ModifyAttributes(Guid objectId, ObjectAttributes newAttributes, bool quiet) { return ModifyAttributes(Find(objectId), newAttributes, quiet); }
        public bool ModifyAttributes(RhinoObject obj, ObjectAttributes newAttributes, bool quiet)
        {
            if (obj == null || obj.m_deleted || newAttributes == null) return false;
            var old = obj.m_attributes;
            obj.m_attributes = newAttributes.Duplicate();
            m_doc.OnModify(new RhinoModifyObjectAttributesEventArgs(m_doc, obj, old.Duplicate(), newAttributes.Duplicate()));
            return true;
        }

        /// <summary>Transforms the object's geometry; with deleteOriginal the object keeps its id
        /// (raising delete then add, as a replace does), else a transformed copy is added.</summary>
        public Guid Transform(Guid objectId, Transform xform, bool deleteOriginal)
        {
            var o = Find(objectId);
            if (o == null) return Guid.Empty;
            GeometryBase g = o.Geometry.Duplicate();
            if (!g.Transform(xform)) return Guid.Empty;
            if (!deleteOriginal) return AddGeometry(g, o.m_attributes);
            m_doc.OnDelete(o);
            o.Geometry = g;
            m_doc.OnAdd(o);
            return o.Id;
        }
    }
}
