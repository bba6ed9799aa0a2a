// Stand-in for RhinoCommon's layers and the other small document tables: Rhino.DocObjects.Layer,
// ConstructionPlane, InstanceDefinition and Rhino.DocObjects.Tables.LayerTable (with its event
// args), NamedConstructionPlaneTable and InstanceDefinitionTable.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Rhino.Geometry;

namespace Rhino.DocObjects
{
    public class Layer
    {
        internal RhinoDoc m_doc;
        public Layer() { Id = Guid.NewGuid(); Index = -1; Color = Color.Black; }
        public Guid Id { get; private set; }
        public string Name { get; set; }
        public Guid ParentLayerId { get; set; }
        public Color Color { get; set; }
        internal int Index { get; set; }
        public int LayerIndex { get { return Index; } }
        /// <summary>Names from the top parent down, joined by "::".</summary>
        public string FullPath
        {
            get
            {
                Layer parent = m_doc == null || ParentLayerId == Guid.Empty ? null : m_doc.Layers.FindId(ParentLayerId);
                return parent == null ? Name : parent.FullPath + "::" + Name;
            }
        }
        internal Layer Copy() { return (Layer)MemberwiseClone(); }
    }

    public class ConstructionPlane
    {
        public string Name { get; set; }
        public Plane Plane { get; set; }
    }

    public class InstanceDefinition
    {
        public string Name { get; internal set; }
        public string Description { get; internal set; }
        public Rhino.Geometry.Point3d BasePoint { get; internal set; }
        internal System.Collections.Generic.List<Rhino.Geometry.GeometryBase> Geometry;
        internal System.Collections.Generic.List<ObjectAttributes> Attributes;
    }
}

namespace Rhino.DocObjects.Tables
{
    public class LayerTableEventArgs : EventArgs
    {
        internal LayerTableEventArgs(int index) { LayerIndex = index; }
        public int LayerIndex { get; private set; }
    }

    /// <summary>Layers by index; Add and Modify raise RhinoDoc.LayerTableEvent.</summary>
    public class LayerTable
    {
        readonly RhinoDoc m_doc;
        readonly List<Layer> m_layers = new List<Layer>();
        internal LayerTable(RhinoDoc doc) { m_doc = doc; }
        /// <summary>A copy: changes take effect through Modify.</summary>
        public Layer this[int index] { get { return index >= 0 && index < m_layers.Count ? m_layers[index].Copy() : null; } }
        internal Layer FindId(Guid id) { return m_layers.FirstOrDefault(l => l.Id == id); }

        /// <summary>The new layer's index, or -1 when its name is empty or already taken at its full path.</summary>
        public int Add(Layer layer)
        {
            if (layer == null || string.IsNullOrEmpty(layer.Name)) return -1;
            var l = layer.Copy();
            l.m_doc = m_doc;
            if (FindByFullPath(l.FullPath, -1) >= 0) return -1;
            l.Index = m_layers.Count;
            m_layers.Add(l);
            m_doc.OnLayerTable(new LayerTableEventArgs(l.Index));
            return l.Index;
        }
        public int FindByFullPath(string layerPath, int notFoundReturnValue)
        {
            var l = m_layers.FirstOrDefault(x => string.Equals(x.FullPath, layerPath, StringComparison.OrdinalIgnoreCase));
            return l == null ? notFoundReturnValue : l.Index;
        }
        /// <summary>
        /// Unlike RhinoCommon, this stub does not check the new name against the other layers, and
        /// it ignores quiet, which in Rhino only stops message boxes about illegal changes.
        /// </summary>
        public bool Modify(Layer newSettings, int layerIndex, bool quiet)
        {
            if (newSettings == null || layerIndex < 0 || layerIndex >= m_layers.Count) return false;
            var l = newSettings.Copy();
            l.m_doc = m_doc; l.Index = layerIndex;
            m_layers[layerIndex] = l;
            m_doc.OnLayerTable(new LayerTableEventArgs(layerIndex));
            return true;
        }
    }

    public class NamedConstructionPlaneTable
    {
        readonly List<ConstructionPlane> m_planes = new List<ConstructionPlane>();
        public ConstructionPlane this[int index] { get { return index >= 0 && index < m_planes.Count ? m_planes[index] : null; } }
        /// <summary>
        /// Rhino replaces a named plane that has the same name and makes up a name for an empty
        /// one. This stub always appends, so a repeated name gives a second entry and Find returns
        /// the first one.
        /// </summary>
        public int Add(string name, Plane plane) { m_planes.Add(new ConstructionPlane { Name = name, Plane = plane }); return m_planes.Count - 1; }
        public int Find(string name) { return m_planes.FindIndex(p => string.Equals(p.Name, name, StringComparison.OrdinalIgnoreCase)); }
        public bool Delete(int index) { if (index < 0 || index >= m_planes.Count) return false; m_planes.RemoveAt(index); return true; }
        public bool Delete(string name) { return Delete(Find(name)); }
    }

    /// <summary>Block definitions: a name, a base point and the geometry with its attributes.</summary>
    public class InstanceDefinitionTable
    {
        readonly System.Collections.Generic.List<InstanceDefinition> m_defs = new System.Collections.Generic.List<InstanceDefinition>();
        public InstanceDefinition Find(string instanceDefinitionName, bool ignoreDeletedInstanceDefinitions) { return m_defs.Find(d => string.Equals(d.Name, instanceDefinitionName, StringComparison.OrdinalIgnoreCase)); }
        /// <summary>The index of the new definition; -1 when the name is taken or empty.</summary>
        public int Add(string name, string description, Rhino.Geometry.Point3d basePoint, System.Collections.Generic.IEnumerable<Rhino.Geometry.GeometryBase> geometry, System.Collections.Generic.IEnumerable<ObjectAttributes> attributes)
        {
            if (string.IsNullOrEmpty(name) || Find(name, true) != null) return -1;
            m_defs.Add(new InstanceDefinition { Name = name, Description = description, BasePoint = basePoint, Geometry = new System.Collections.Generic.List<Rhino.Geometry.GeometryBase>(geometry), Attributes = new System.Collections.Generic.List<ObjectAttributes>(attributes) });
            return m_defs.Count - 1;
        }
    }
}
