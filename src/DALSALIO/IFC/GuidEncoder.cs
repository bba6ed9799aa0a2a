/*
 * Converts between GUIDs and their IFC base-64 text form by passing both directions to IfcGuid;
 * the string overload first parses standard GUID text.
 */
using System;

namespace ZenviNia.IFC
{
    /// <summary>
    /// Converts GUIDs to IFC-compatible base-64 strings
    /// </summary>
    public static class GuidEncoder
    {
        public static string Encode(string guidText)
        {
            // new Guid throws on null or badly formatted text, so invalid input fails here before
            // any encoding.
            return Encode(new System.Guid(guidText));
        }

        public static string Encode(System.Guid guid)
        {
            return IfcGuid.ToIfcGuid(guid);
        }

        public static System.Guid Decode(string encoded)
        {
            return IfcGuid.FromIfcGUID(encoded);
        }
    }
}
