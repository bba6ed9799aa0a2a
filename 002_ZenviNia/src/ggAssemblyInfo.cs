using System;


namespace ZenviNia {
  internal class ggAssemblyInfo {
    internal static string mName = "Unknown";
    internal static string mVersion = "25.10.27.8";
    /// <summary>
    /// Read-only view over mVersion, which stays writable inside the assembly.
    /// </summary>
    internal static string Version => mVersion;
  }
}
