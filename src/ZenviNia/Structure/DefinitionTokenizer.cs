using System;
using System.Collections.Generic;
using System.Text;

namespace ZenviNia.Structure
{
    /// <summary>
    /// Splits the text definitions the model reads: its own records (fields at the record
    /// delimiter, commas or tabs, else at spaces) and the analysis program's text file, whose
    /// values may be quoted.
    /// </summary>
    internal static class DefinitionTokenizer
    {
        /// <summary>
        /// The fields of one record, as StructObj.getFields splits it.
        /// </summary>
        internal static List<string> Tokenize(string line)
        {
            return new List<string>(StructObj.getFields(line) ?? new string[0]);
        }

        /// <summary>
        /// The words of a line of the program's text file: white space separates them except
        /// inside double quotes, which are dropped (A "B C"  D gives A, B C, D).
        /// </summary>
        internal static List<string> breakIgnoreWithin(string line)
        {
            List<string> words = new List<string>();
            StringBuilder word = new StringBuilder();
            bool quoted = false, any = false;
            foreach (char c in line)
            {
                if (c == '"')
                {
                    quoted = !quoted;
                    any = true;
                }
                else if (!quoted && char.IsWhiteSpace(c))
                {
                    if (any)
                        words.Add(word.ToString());
                    word.Clear();
                    any = false;
                }
                else
                {
                    word.Append(c);
                    any = true;
                }
            }
            if (any)
                words.Add(word.ToString());
            return words;
        }

        /// <summary>
        /// The text with its first letter in upper case.
        /// </summary>
        internal static string UCfirst(string s)
        {
            return string.IsNullOrEmpty(s) ? s : char.ToUpperInvariant(s[0]) + s.Substring(1);
        }

        /// <summary>
        /// A line whose first non-blank character is '$' is a comment.
        /// </summary>
        internal static bool IsComment(string line)
        {
            return line.TrimStart().StartsWith("$");
        }

        /// <summary>
        /// The trimmed parts of s between the separators c, empty parts left out.
        /// </summary>
        internal static List<string> cns(string s, char c)
        {
            List<string> parts = new List<string>();
            foreach (string p in s.Split(c))
                if (p.Trim().Length > 0)
                    parts.Add(p.Trim());
            return parts;
        }

        /// <summary>
        /// The "key=value" items of a definition written over one or more lines, in order.
        /// </summary>
        internal static List<string> fromFormatted(string s)
        {
            return new List<string>(s.Split((char[])null, StringSplitOptions.RemoveEmptyEntries));
        }
    }
}
