// Stand-in for RhinoCommon's user-interface and runtime bits (Rhino.UI.Panels, RhinoDropTarget,
// RhinoEtoApp, Rhino.Runtime.HostUtils) and placeholders for the display, render and intersection
// namespaces the plug-in imports. Headless: panels are recorded but never shown, nothing is drawn.
using System;
using System.Collections.Generic;

namespace Rhino.UI
{
    public static class Panels
    {
        static readonly Dictionary<Guid, string> s_panels = new Dictionary<Guid, string>();
        public static void RegisterPanel(Rhino.PlugIns.PlugIn plugin, Type panelType, string caption, System.Drawing.Icon icon) { s_panels[panelType.GUID] = caption; }
        /// <summary>Nothing is shown; true when the panel was registered.</summary>
        public static bool OpenPanel(Guid panelId) { return s_panels.ContainsKey(panelId); }
    }

    public class RhinoDropTarget
    {
        public void EnableDeselectAllOnDrag(bool enable) { }
        public void EnableAllowDropOnRhinoView(bool enable) { }
        public void EnableAllowDropOnRhinoLayerListControl(bool enable) { }
        public void EnableRhinoDropTarget(bool enable) { }
    }

    /// <summary>There is no main window: dialogs get no owner.</summary>
    public static class RhinoEtoApp
    {
        public static Eto.Forms.Window MainWindow { get { return null; } }
    }
}

namespace Rhino.Runtime
{
    public static class HostUtils
    {
        /// <summary>OLE alerts are never shown here.</summary>
        public static void DisplayOleAlerts(bool display) { }
    }
}

namespace Rhino.Display
{
    /// <summary>Nothing is drawn: the namespace exists for the plug-in's imports.</summary>
    public abstract class DisplayConduit
    {
    }
}

namespace Rhino.Render
{
    /// <summary>Nothing is rendered: the namespace exists for the plug-in's imports.</summary>
    public abstract class RenderContent
    {
    }
}

namespace Rhino.Geometry.Intersect
{
    /// <summary>The namespace exists for the plug-in's imports; no intersection is called.</summary>
    public static class Intersection
    {
    }
}
