using System;
using System.Linq;
using System.Text;

namespace ZenviNia
{
    /// <summary>
    /// Encodes values kept in the settings file so they are not plain text: the UTF-8 bytes, each
    /// xor 0x5A, in Base64. decode reverses encode ("" gives "").
    /// </summary>
    internal static class ggCoder
    {
        const byte Key = 0x5A;

        internal static string encode(string text)
        {
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(text).Select(b => (byte)(b ^ Key)).ToArray());
        }

        internal static string decode(string code)
        {
            return Encoding.UTF8.GetString(Convert.FromBase64String(code).Select(b => (byte)(b ^ Key)).ToArray());
        }
    }
}
