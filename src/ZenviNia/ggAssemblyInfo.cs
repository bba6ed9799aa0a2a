using System;

namespace ZenviNia
{
    internal class ggAssemblyInfo
    {
        internal static string mName = "Unknown";
        internal static string mVersion = "26.3.26.8";
        internal static string Version { get { return mVersion; } }
    }
}
