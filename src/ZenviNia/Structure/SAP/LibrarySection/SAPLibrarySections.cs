using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using System.Xml.Serialization;
using ZenviNia.Structure.Props;

namespace ZenviNia.Structure.SAP.LibrarySection
{
    /// <summary>
    /// A frame section library in the analysis program's property file format: a PROPERTY_FILE
    /// (namespace http://www.csiamerica.com) with its CONTROL (LENGTH_UNITS) and one element per
    /// section: STEEL_I_SECTION (D, BF, TF, TW, FRAD), STEEL_CHANNEL (D, BF, TF, TW, FRAD),
    /// STEEL_ANGLE (D, B, TF, TW, FRAD), STEEL_BOX (HT, B, TF, TW) or STEEL_PIPE (OD, TDES), each
    /// with its LABEL, DESIGNATION (family) and published A, AS2, AS3, I33, I22 and J.
    /// </summary>
    public class SAPLibrarySections
    {
        public enum Nature { standard, user }

        static readonly XNamespace ns = "http://www.csiamerica.com";
        internal Nature mNature;
        internal CONTROL mControl;
        readonly List<XElement> mSections = new List<XElement>();
        /// <summary>
        /// Metres per length unit of the file.
        /// </summary>
        readonly double mUnit = 1;

        public SAPLibrarySections(Nature nature) { mNature = nature; }

        internal SAPLibrarySections(string file) : this(Nature.standard)
        {
            XElement root = XDocument.Load(file).Root, control = root.Element(ns + "CONTROL");
            if (control != null)
            {
                mControl = (CONTROL)new XmlSerializer(typeof(CONTROL)).Deserialize(control.CreateReader());
                mUnit = new Dictionary<string, double>(StringComparer.OrdinalIgnoreCase) { { "mm", 0.001 }, { "cm", 0.01 }, { "m", 1 }, { "in", 0.0254 }, { "ft", 0.3048 } }[mControl.LENGTH_UNITS ?? "m"];
            }
            mSections.AddRange(root.Elements().Where(e => e.Element(ns + "LABEL") != null));
        }

        internal string Title { get { return mControl?.DESCRIPTION; } }

        static bool same(string a, string b)
        {
            Func<string, string> n = s => (s ?? "").Replace(" ", "").Replace("-", "");
            return string.Equals(n(a), n(b), StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// A new copy of the section labelled name (spaces and hyphens ignored, any case), of the
        /// family when given and held; sizes and constants in SI. Null when none is held.
        /// </summary>
        internal StructBaseProperties Find(string family, string name)
        {
            XElement e = mSections.FirstOrDefault(x => same((string)x.Element(ns + "LABEL"), name) && same((string)x.Element(ns + "DESIGNATION"), family))
                ?? mSections.FirstOrDefault(x => same((string)x.Element(ns + "LABEL"), name));
            if (e == null)
                return null;
            Func<string, double> raw = n => e.Element(ns + n) == null ? 0 : double.Parse(e.Element(ns + n).Value, ggBasic.niDOT), v = n => raw(n) * mUnit;
            string label = (string)e.Element(ns + "LABEL");
            StructBaseProperties p;
            switch (e.Name.LocalName)
            {
                case "STEEL_I_SECTION": p = new StructIProperties(label, v("D"), v("BF"), v("TW"), v("TF"), v("FRAD")); break;
                case "STEEL_CHANNEL": p = new StructChannelProperties(label, v("D"), v("BF"), v("TW"), v("TF"), v("FRAD"), 0); break;
                case "STEEL_ANGLE": p = new StructAngleProperties(label, v("D"), v("B"), v("TW"), v("TF"), v("FRAD"), 0); break;
                case "STEEL_BOX": p = new StructRHSProperties(label, v("HT"), v("B"), v("TW"), v("TF")); break;
                case "STEEL_PIPE": p = new StructCHSProperties(label, v("OD"), v("TDES")); break;
                default: return null;
            }
            double u2 = mUnit * mUnit, u4 = u2 * u2;
            p.A = raw("A") * u2; p.Asy = raw("AS2") * u2; p.Asz = raw("AS3") * u2; p.Iyy = raw("I33") * u4; p.Izz = raw("I22") * u4; p.It = raw("J") * u4;
            p.mIsCatalogue = p._namedProfileMemory = true;
            p.Title = label;
            return p;
        }
    }
}
