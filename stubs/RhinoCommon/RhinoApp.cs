// Stand-in for RhinoCommon's Rhino.RhinoApp: the command line is the console, and the host
// runs headless, so no dialog is ever shown.
using System;

namespace Rhino
{
    public static class RhinoApp
    {
        /// <summary>The stand-in host has no user interface.</summary>
        public static bool IsRunningHeadless { get; set; } = true;

        public static void WriteLine(string message) { Console.WriteLine(message); }
        public static void Write(string message) { Console.Write(message); }
    }
}
