using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace ZenviNia
{
    /// <summary>
    /// The plug-in application: its settings, kept between sessions as key=value lines in
    /// settings.txt, in a folder named after the product under the user's application data.
    /// </summary>
    internal static class ggApp
    {
        internal static readonly Settings mSettings = new Settings(ggAssembly.mName);

        internal class Settings
        {
            readonly Dictionary<string, string> mValues = new Dictionary<string, string>();

            internal Settings(string productName)
            {
                string file = FileName(productName);
                if (File.Exists(file))
                    foreach (string line in File.ReadAllLines(file))
                    {
                        int eq = line.IndexOf('=');
                        if (eq > 0)
                            mValues[line.Substring(0, eq)] = line.Substring(eq + 1);
                    }
            }

            static string FileName(string productName)
            {
                return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), productName, "settings.txt");
            }

            /// <summary>
            /// The date of the last run, encoded (ggCoder); "" when none was stored.
            /// </summary>
            internal string binary { get { return GetSetting("binary", ""); } set { SetSetting("binary", value); } }
            /// <summary>
            /// The analysis program is closed when the plug-in unloads.
            /// </summary>
            internal bool bCloseApp { get { return GetSetting("bCloseApp", false); } }

            internal string GetSetting(string key, string defaultValue)
            {
                string value;
                return mValues.TryGetValue(key, out value) ? value : defaultValue;
            }

            internal bool GetSetting(string key, bool defaultValue)
            {
                bool value;
                return bool.TryParse(GetSetting(key, ""), out value) ? value : defaultValue;
            }

            internal void SetSetting(string key, string value)
            {
                mValues[key] = value;
            }

            internal void SaveAppSettingsFile(string productName)
            {
                string file = FileName(productName);
                Directory.CreateDirectory(Path.GetDirectoryName(file));
                File.WriteAllLines(file, mValues.Select(p => p.Key + "=" + p.Value));
            }
        }
    }
}
