using System;

namespace ZenviNia
{
  class ggAssemblyInfo
  {
    internal static string Version
    {
      get
      {
        return mVersion;
      }
    }
    static internal string mName = "Unknown";
    static internal string mVersion = "26.9.18.8";
  }
}
