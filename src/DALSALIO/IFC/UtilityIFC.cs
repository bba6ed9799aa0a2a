using System.Collections.Generic;
using ZenviNia.STEP;

namespace ZenviNia.IFC
{
    /// <summary>
    /// STEP text helpers of the in-house IFC classes: values, links and enumerations written by
    /// their STPData and read back by their parseFields.
    /// </summary>
    internal static class UtilityIFC
    {
        /// <summary>
        /// Marks an enumeration (.BEAM.) and a string ('name') in STEP text.
        /// </summary>
        internal const string typePrefix = ".", stepPrpFlag = "'";

        /// <summary>
        /// The model whose file is being read; parsers read its schema.
        /// </summary>
        internal static STPModelData ActiveModel;

        /// <summary>
        /// The fields of an entity record (the text between its outer brackets, or the whole text
        /// when it has none), each as written: "#12", "'name'", ".BEAM.", "$".
        /// </summary>
        internal static List<string> ExtractParameters(string strDef) => ParserSTEP.SplitLineFields(strDef);

        /// <summary>
        /// A real, or $ when it is not a number.
        /// </summary>
        internal static string STPValue(double d) => ParserSTEP.DoubleToString(d);

        /// <summary>
        /// The number a field holds: a real, or the id of a link (#12 gives 12); 0 for $.
        /// </summary>
        internal static double STPValue(string field)
        {
            object v = read(field);
            return v is double d ? d : v is StepRef r ? r.Id : 0;
        }

        /// <summary>
        /// A length field: its real, NaN for $ (written back as $).
        /// </summary>
        internal static double STPLength(string field) => read(field) is double d ? d : double.NaN;

        static object read(string field)
        {
            int p = 0;
            return ParserSTEP.ReadValue(field, ref p, field.Length);
        }

        internal static class Step
        {
            /// <summary>
            /// The step id of a link field; 0 for $.
            /// </summary>
            internal static int ParseLink(string field) => read(field) is StepRef r ? r.Id : 0;

            /// <summary>
            /// #id, or $ when there is no entity (id 0 or less).
            /// </summary>
            internal static string LinkToString(int id) => id > 0 ? "#" + id : "$";
        }

        internal static class StringConv
        {
            /// <summary>
            /// The text as it stands between the quotes of a STEP string, and back.
            /// </summary>
            internal static string Escape(string s)
            {
                string q = ParserSTEP.Encode(s);
                return q.Substring(1, q.Length - 2);
            }

            internal static string Unescape(string s) => read("'" + s + "'") as string;
        }
    }
}
