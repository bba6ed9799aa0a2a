// Stand-in for RhinoCommon's plug-in registry (Rhino.PlugIns): a plug-in is a class deriving
// from PlugIn whose GuidAttribute is its id; the host loads it with LoadPlugIns.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Rhino.PlugIns
{
    public enum LoadReturnCode { Success, ErrorShowDialog, ErrorNoDialog }

    public abstract class PlugIn
    {
        static readonly Dictionary<Guid, PlugInInfo> mRegistry = new Dictionary<Guid, PlugInInfo>();

        public Guid Id { get { return GetType().GUID; } }
        public string Name { get { return GetType().Assembly.GetName().Name; } }

        protected virtual LoadReturnCode OnLoad(ref string errorMessage) { return LoadReturnCode.Success; }
        protected virtual void OnShutdown() { }

        /// <summary>The host's part: creates and loads the plug-in classes found in an assembly.</summary>
        public static IList<PlugIn> LoadPlugIns(Assembly assembly)
        {
            var loaded = new List<PlugIn>();
            foreach (Type type in assembly.GetTypes().Where(t => typeof(PlugIn).IsAssignableFrom(t) && !t.IsAbstract))
            {
                var plugIn = (PlugIn)Activator.CreateInstance(type, true);
                string message = "";
                bool ok = plugIn.OnLoad(ref message) == LoadReturnCode.Success;
                if (!string.IsNullOrEmpty(message))
                    RhinoApp.WriteLine(message);
                mRegistry[plugIn.Id] = new PlugInInfo(plugIn, ok);
                if (ok)
                    loaded.Add(plugIn);
            }
            return loaded;
        }

        /// <summary>The host's part: shuts every loaded plug-in down and forgets it.</summary>
        public static void UnloadPlugIns()
        {
            foreach (PlugInInfo info in mRegistry.Values.Where(i => i.IsLoaded))
                info.PlugIn.OnShutdown();
            mRegistry.Clear();
        }

        public static string[] GetInstalledPlugInFolders()
        {
            return mRegistry.Values.Select(i => System.IO.Path.GetDirectoryName(i.PlugIn.GetType().Assembly.Location)).Distinct().ToArray();
        }

        public static PlugInInfo GetPlugInInfo(Guid pluginId)
        {
            PlugInInfo info;
            return mRegistry.TryGetValue(pluginId, out info) ? info : null;
        }
    }

    public class PlugInInfo
    {
        internal PlugInInfo(PlugIn plugIn, bool loaded) { PlugIn = plugIn; IsLoaded = loaded; }
        internal PlugIn PlugIn { get; }
        public bool IsLoaded { get; }
    }
}
