// The hosts' part: Rhino loads the companion plug-in, then Grasshopper loads the component
// assembly (its priority loader first, then its banner), then runs a definition file.
// Usage: example [--no-rhino-plugin] [definition.txt]  |  example --rhino-user
// --rhino-user: what a Rhino user does instead (RhinoUser below); Grasshopper is not loaded.
//
// A definition has one component a line:  label = Component Input=value Input=value ...
// Component: class name, name or nickname. Input: parameter nickname, or #index.
// Value: number, true/false, text ("quoted" if it has spaces), point x,y,z, line x,y,z>x,y,z (polyline with more points),
// a list a;b;c, or an earlier output label.Nickname (or label.#index). '#' starts a comment.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using Grasshopper.Kernel;
using Rhino.Geometry;
using Rhino.PlugIns;

static class Program
{
    static int Main(string[] args)
    {
        Assembly plugin = typeof(ZenviNia.GH.valroLixAssembly).Assembly;
        if (!args.Contains("--no-rhino-plugin"))
            foreach (PlugIn p in PlugIn.LoadPlugIns(plugin))
                Console.WriteLine("Rhino plug-in loaded: " + p.GetType().Name + " " + p.Id);
        Rhino.RhinoDoc.Create(); // Rhino then opens its (new) document.
        if (args.Contains("--rhino-user")) return RhinoUser(Rhino.RhinoDoc.ActiveDoc);

        foreach (Type t in plugin.GetTypes().Where(t => typeof(GH_AssemblyPriority).IsAssignableFrom(t)))
        {
            var priority = (GH_AssemblyPriority)Activator.CreateInstance(t);
            GH_LoadingInstruction load = priority.PriorityLoad();
            Console.WriteLine("Grasshopper priority load: " + load);
            if (load == GH_LoadingInstruction.Abort)
            {
                Console.WriteLine("Loading aborted: the Rhino plug-in " + ZenviNia.ggPluginBasic.mPlugInID + " is not loaded.");
                return 1;
            }
        }
        foreach (Type t in plugin.GetTypes().Where(t => typeof(GH_AssemblyInfo).IsAssignableFrom(t)))
        {
            var info = (GH_AssemblyInfo)Activator.CreateInstance(t);
            Console.WriteLine("Grasshopper assembly loaded: " + info.Name + " " + info.Version + " - " + info.Description
                + " (" + info.AuthorName + ", " + info.AuthorContact + ")");
        }
        // Headless: the licence notice would open a message box; the code's own flag suppresses it
        // (the licence check still refuses).
        plugin.GetType("ZenviNia.valroLixUtil")?.GetProperty("LicenseSuppression")?.SetValue(null, true);
        string definition = args.FirstOrDefault(a => !a.StartsWith("--"));
        return definition == null ? 0 : Run(plugin, File.ReadAllLines(definition));
    }

    /// <summary>
    /// A Rhino user: draws two lines and a point, runs the command making elements and nodes of
    /// them (the picks answered beforehand), draws the model, extracts it as text (Enter: default
    /// format), then moves a node's point; at the command's end the event watcher re-reads it.
    /// </summary>
    static int RhinoUser(Rhino.RhinoDoc doc)
    {
        var picked = new[] { doc.Objects.AddCurve(new LineCurve(new Point3d(0, 0, 0), new Point3d(6, 0, 0))),
            doc.Objects.AddCurve(new LineCurve(new Point3d(6, 0, 0), new Point3d(6, 0, 3))), doc.Objects.AddPoint(new Point3d(0, 4, 0)) };
        Rhino.Input.Custom.GetBaseClass.Answers.Enqueue(picked);
        Console.WriteLine("Elements from 2 lines and a point: " + (Rhino.Commands.Result)ZenviNia.GGRhinoUtil.generateElemsFromCurvesAndPoints());
        var data = ZenviNia.Structure.DocModel.Current.ModelRegistry;
        Console.WriteLine("  " + data.Nodes.Count + " nodes; elements (id: nodes, length) " + string.Join(", ", data.Elements2.Select(e => e.ID + ": " + string.Join("-", e.mNodes) + ", " + e.getLine().Length)));
        Console.WriteLine("Draw: " + (Rhino.Commands.Result)ZenviNia.GGRhinoUtil.drawModel() + ", " + doc.Objects.GetObjectList(new Rhino.DocObjects.ObjectEnumeratorSettings()).Count() + " objects in the document");
        Rhino.Input.Custom.GetBaseClass.Answers.Enqueue(Rhino.Input.GetResult.Nothing);
        Console.WriteLine("Extract model text:");
        ZenviNia.GGRhinoUtil.extractModelText();
        var node = data.Nodes.Last(n => n.mRefElems.Count > 0);
        Console.WriteLine("Move the point of " + node + " by 0,2,1");
        doc.Objects.Transform(node.Guid, Transform.Translation(0, 2, 1), true);
        ZenviNia.GGRhinoUtil.mEventWatcher.ProcessEvents();
        Console.WriteLine("  re-identified: " + data.Nodes[node.ID] + ", same point: " + (data.Nodes[node.ID].Guid == node.Guid) + ", on elements " + string.Join(",", data.Nodes[node.ID].mRefElems));
        return 0;
    }

    static int Run(Assembly plugin, string[] lines)
    {
        var types = plugin.GetTypes().Where(t => typeof(GH_Component).IsAssignableFrom(t) && !t.IsAbstract && t.GetConstructor(Type.EmptyTypes) != null).ToList();
        var doc = new GH_Document();
        Grasshopper.Instances.DocumentServer.AddDocument(doc);
        var labels = new Dictionary<string, GH_Component>();
        foreach (string raw in lines)
        {
            var tokens = Regex.Matches(raw, "(?:\"[^\"]*\"|[^\\s\"])+").Cast<Match>().Select(m => m.Value).ToList();
            int hash = tokens.FindIndex(s => s.StartsWith("#") && !s.Contains("="));
            if (hash >= 0) tokens.RemoveRange(hash, tokens.Count - hash);
            if (tokens.Count < 3 || tokens[1] != "=") continue;
            GH_Component comp = Create(types, tokens[2]);
            labels[tokens[0]] = comp;
            doc.AddObject(comp);
            foreach (string setting in tokens.Skip(3))
            {
                int eq = setting.IndexOf('=');
                IGH_Param input = Find(comp.Params.Input, setting.Substring(0, eq));
                string value = setting.Substring(eq + 1);
                Match reference = Regex.Match(value, @"^([A-Za-z_]\w*)\.(#?\w+)$");
                if (reference.Success && labels.ContainsKey(reference.Groups[1].Value))
                    input.AddSource(Find(labels[reference.Groups[1].Value].Params.Output, reference.Groups[2].Value));
                else
                    input.SetPersistentData(value.Split(';').Select(Parse).ToArray());
            }
            comp.Solve();
            Console.WriteLine(tokens[0] + " = " + comp.Name + " (" + comp.GetType().Name + ")");
            foreach (GH_RuntimeMessageLevel level in new[] { GH_RuntimeMessageLevel.Error, GH_RuntimeMessageLevel.Warning, GH_RuntimeMessageLevel.Blank })
                foreach (string message in comp.RuntimeMessages(level))
                    Console.WriteLine("  " + level + ": " + message);
            foreach (IGH_Param output in comp.Params.Output)
                Console.WriteLine("  " + output.NickName + " (" + output.Name + ") = " + output.VolatileData);
        }
        return 0;
    }

    static GH_Component Create(List<Type> types, string name)
    {
        Type type = types.FirstOrDefault(t => t.Name == name);
        if (type != null) return (GH_Component)Activator.CreateInstance(type);
        var found = types.Select(t => (GH_Component)Activator.CreateInstance(t)).Where(c => c.Name == name || c.NickName == name).ToList();
        return found.FirstOrDefault(c => c.Exposure != GH_Exposure.hidden) ?? found.FirstOrDefault()
            ?? throw new ArgumentException("No component named " + name);
    }

    static IGH_Param Find(List<IGH_Param> parameters, string key)
    {
        if (key.StartsWith("#")) return parameters[int.Parse(key.Substring(1))];
        return parameters.FirstOrDefault(p => p.NickName == key) ?? throw new ArgumentException("No parameter " + key);
    }

    static object Parse(string s)
    {
        var ci = CultureInfo.InvariantCulture;
        if (s.StartsWith("\"")) return s.Trim('"');
        if (int.TryParse(s, NumberStyles.Integer, ci, out int i)) return i;
        if (double.TryParse(s, NumberStyles.Float, ci, out double d)) return d;
        if (bool.TryParse(s, out bool b)) return b;
        string[] ends = s.Split('>');
        var points = ends.Select(e => e.Split(',')).ToList();
        if (points.All(p => p.Length == 3 && p.All(c => double.TryParse(c, NumberStyles.Float, ci, out _))))
        {
            var pts = points.Select(p => new Point3d(double.Parse(p[0], ci), double.Parse(p[1], ci), double.Parse(p[2], ci))).ToList();
            if (pts.Count == 1) return pts[0];
            if (pts.Count == 2) return new Line(pts[0], pts[1]);
            return new PolylineCurve(pts);
        }
        return s;
    }
}
