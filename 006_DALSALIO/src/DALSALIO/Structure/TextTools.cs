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
    }
}
