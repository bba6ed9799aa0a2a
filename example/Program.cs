// The hosts' part: Rhino loads the companion plug-in, then Grasshopper loads the component
// assembly (its priority loader first, then its banner).
// Usage: example [--no-rhino-plugin]
using System;
using System.Linq;
using System.Reflection;
using Grasshopper.Kernel;
using Rhino.PlugIns;

static class Program
{
    static int Main(string[] args)
    {
        Assembly plugin = typeof(ZenviNia.GH.valroLixAssembly).Assembly;
        if (!args.Contains("--no-rhino-plugin"))
            foreach (PlugIn p in PlugIn.LoadPlugIns(plugin))
                Console.WriteLine("Rhino plug-in loaded: " + p.GetType().Name + " " + p.Id);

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
        return 0;
    }
}
