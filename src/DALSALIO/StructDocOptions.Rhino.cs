using System;
using System.Globalization;
using System.Reflection;
using System.Xml.Linq;

namespace ZenviNia.Structure
{
    /// <summary>
    /// The options as the Rhino document keeps them (GGRhinoUtil.writeDoc and ReadDocument): one
    /// XML element with an attribute a field, invariant culture.
    /// </summary>
    internal partial class StructDocOptions
    {
        /// <summary>
        /// The visibility toggles: connectivity contours, element labels, element orientations,
        /// names and node labels.
        /// </summary>
        internal bool bVisCountourConn, bVisElemLabels, bVisElemOrients, bVisNameLabels, bVisNodeLabels;
        /// <summary>
        /// dataNotDrawn: the model's header, then (with saveDataNotDrawn) the names of the data it
        /// holds but does not draw, each ended by the record separator.
        /// </summary>
        internal bool saveDataNotDrawn;
        internal string dataNotDrawn = "";

        internal StructDocOptions() { }

        /// <summary>
        /// The options getXMLString wrote; "" gives the defaults, other text throws.
        /// </summary>
        internal StructDocOptions(string xml)
        {
            if (string.IsNullOrEmpty(xml))
                return;
            foreach (XAttribute a in XElement.Parse(xml).Attributes())
            {
                FieldInfo f = typeof(StructDocOptions).GetField(a.Name.LocalName, BindingFlags.Instance | BindingFlags.NonPublic);
                if (f != null)
                    f.SetValue(this, Convert.ChangeType(a.Value, f.FieldType, CultureInfo.InvariantCulture));
            }
        }

        internal string getXMLString()
        {
            XElement e = new XElement(GetType().Name);
            foreach (FieldInfo f in GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic))
                e.SetAttributeValue(f.Name, Convert.ToString(f.GetValue(this), CultureInfo.InvariantCulture));
            return e.ToString(SaveOptions.DisableFormatting);
        }
    }
}
