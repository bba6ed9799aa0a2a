using System;
using System.Drawing;
using System.Globalization;
using System.Text;

namespace ZenviNia
{
    /// <summary>
    /// General helpers shared by every part of the plug-in.
    /// </summary>
    internal static class ggBasic
    {
        internal const double DEGREES_TO_RADIANS = Math.PI / 180.0, RADIANS_TO_DEGREES = 180.0 / Math.PI;
        internal static readonly CultureInfo emptyCulture = CultureInfo.InvariantCulture;
        internal static readonly IFormatProvider mProvider = CultureInfo.InvariantCulture;
        internal static readonly NumberFormatInfo niDOT = CultureInfo.InvariantCulture.NumberFormat;
        internal static readonly NumberFormatInfo niCOMMA = new NumberFormatInfo { NumberDecimalSeparator = ",", NumberGroupSeparator = "." };
        /// <summary>
        /// The number format of every data record; a model may switch it, and puts it back after.
        /// </summary>
        internal static NumberFormatInfo ni = niDOT;
        /// <summary>
        /// The field separator of the neutral text records.
        /// </summary>
        internal const char NeutralSeparator = ',';

        /// <summary>
        /// Writes a line to the Rhino command line.
        /// </summary>
        internal static void printMessage(string message)
        {
            Rhino.RhinoApp.WriteLine(message);
        }

        /// <summary>
        /// Turns Rhino's "server busy" alerts on or off around long calls to the analysis program.
        /// </summary>
        internal static void warningsOLE(bool on)
        {
            Rhino.Runtime.HostUtils.DisplayOleAlerts(on);
        }

        /// <summary>
        /// The colour as the analysis program stores it: red + green*256 + blue*65536.
        /// </summary>
        internal static int ToRGB(Color c)
        {
            return c.R | (c.G << 8) | (c.B << 16);
        }

        /// <summary>
        /// Colour field of a text record: NO_RGB when no colour is set.
        /// </summary>
        internal static string colorString(Color c)
        {
            return c.IsEmpty ? "NO_RGB" : ToRGB(c).ToString(niDOT);
        }

        /// <summary>
        /// The number at the start of the text ("25mm" gives 25); len is the count of characters
        /// read. Gives 0 and len 0 when the text does not start with a number.
        /// </summary>
        internal static double extractInitialNumber(string s, ref int len)
        {
            double val = 0;
            len = 0;
            for (int n = 1; n <= s.Length; n++)
                if (double.TryParse(s.Substring(0, n), NumberStyles.Float, niDOT, out double v))
                { val = v; len = n; }
            return val;
        }

        /// <summary>
        /// The text with accents removed and any other non-ASCII character dropped.
        /// </summary>
        internal static string ASCII(string s)
        {
            StringBuilder sb = new StringBuilder();
            foreach (char c in s.Normalize(NormalizationForm.FormD))
                if (c < 128)
                    sb.Append(c);
            return sb.ToString();
        }
    }
}
