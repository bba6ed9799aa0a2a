using KarambaCommon;
using KarambaCommon.Utilities;
using Rhino.FileIO;
using Rhino.Geometry;
using System;

namespace ZenviNia
{
    /// <summary>
    /// Lowest level assembly functionality. 
    /// Contains essential variables to run the library
    /// </summary> 
    internal class ggAssembly 
    {
        /// <summary>
        /// Refers to the Name of the running plugin
        /// </summary>
        internal static string mName = "Unknown";
        /// <summary>
        /// Contains all options relating to various plugins
        /// </summary>
        internal static MelmeBexOptions mOptions = new MelmeBexOptions();
        /// <summary>
        /// Access to current assembly version
        /// </summary>
        internal static string Version
        {
            get
            {
                try
                {
                    if (String.IsNullOrEmpty(mVersion))
                    {
                        mVersion = "0.0.0.0";
                        try
                        {
                            // Reports the version of the assembly containing this code, as four
                            // dot-separated parts.
                            mVersion = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();
                        }
                        catch (Exception e)
                        {
                        }
                    }
                }
                catch (Exception e)
                {
                }
                return mVersion;
            }
        }
        /// <summary>
        /// An empty string marks the version as not yet read; the getter fills it once on first
        /// access.
        /// </summary>
        private static string mVersion = "";
    }
}
