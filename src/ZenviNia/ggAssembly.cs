/*
 * Reads the version and name from the executing assembly's metadata once, on first use. Any lookup
 * failure is swallowed, leaving "unknown" or an empty name.
 */
#pragma warning disable CS1591
using System;

namespace ZenviNia
{
	internal class ggAssembly
    {
		internal static string Version= "unknown";
		internal static GeomGymOptions mOptions= new GeomGymOptions();
		internal static string mName="";
		static ggAssembly()
        {
            try
            {
				Version = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();
			}
            catch (Exception) { }
			try
			{
				if(string.IsNullOrEmpty(mName))
					mName = System.Reflection.Assembly.GetExecutingAssembly().GetName().Name;
			}
			catch (Exception) { }
		}
    }
}
