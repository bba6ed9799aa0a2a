namespace ZenviNia.Structure
{
    /// <summary>
    /// Helpers for the text records objects are written to and read from.
    /// </summary>
    internal static class TextTools
    {
        /// <summary>
        /// The keyword a record field starts with: its leading letters, digits and underscores
        /// ("StageData/3" gives "StageData").
        /// </summary>
        internal static string getKeyWord(string field)
        {
            int n = 0;
            while (n < field.Length && (char.IsLetterOrDigit(field[n]) || field[n] == '_'))
                n++;
            return field.Substring(0, n);
        }

        /// <summary>
        /// The text with every oldText replaced by newText.
        /// </summary>
        internal static string replaceText(string text, string oldText, string newText)
        {
            return string.IsNullOrEmpty(oldText) ? text : text.Replace(oldText, newText);
        }

        /// <summary>
        /// The text id (SID) of a record's first field: what follows the keyword joiner, "" when
        /// there is none.
        /// </summary>
        internal static string parseSID(string field)
        {
            int i = field.IndexOf(StringTable.Get(9371));
            return i < 0 ? "" : field.Substring(i + StringTable.Get(9371).Length);
        }

        /// <summary>
        /// The value of the tag {tag:value} (or {tag}, value "") in a SID; null when absent.
        /// </summary>
        internal static string getTag(string sid, string tag)
        {
            int i = findTag(sid, tag);
            if (i < 0)
                return null;
            int e = sid.IndexOf('}', i);
            int s = i + tag.Length + 1;
            return s >= e ? "" : sid.Substring(s + 1, e - s - 1);
        }

        /// <summary>
        /// The SID with the tag set to value (written {tag} when value is empty), replacing it
        /// when present.
        /// </summary>
        internal static string setTag(string sid, string tag, string value)
        {
            return removeTag(sid, tag) + "{" + tag + (string.IsNullOrEmpty(value) ? "" : ":" + value) + "}";
        }

        internal static string removeTag(string sid, string tag)
        {
            int i = findTag(sid ?? "", tag);
            return i < 0 ? sid ?? "" : sid.Remove(i, sid.IndexOf('}', i) - i + 1);
        }

        static int findTag(string sid, string tag)
        {
            for (int i = sid.IndexOf("{" + tag); i >= 0; i = sid.IndexOf("{" + tag, i + 1))
            {
                char c = i + tag.Length + 1 < sid.Length ? sid[i + tag.Length + 1] : ' ';
                if ((c == ':' || c == '}') && sid.IndexOf('}', i) > 0)
                    return i;
            }
            return -1;
        }
    }
}
