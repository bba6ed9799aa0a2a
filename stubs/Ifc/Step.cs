// Stands in for part of the maker's IFC/STEP library: the STEP physical file text (ISO 10303-21):
// values, strings, lists and references written and read back, and the IFC GlobalId encoding.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace ZenviNia.STEP
{
	/// <summary>An unordered collection of entities (STEP SET).</summary>
	public class SET<T> : List<T>
	{
		public SET() { }
		public SET(IEnumerable<T> items) : base(items) { }
	}
	/// <summary>A value written with its type, for example IFCBOOLEAN(.T.).</summary>
	public sealed class StepTyped
	{
		public string Type; public object Value;
		public StepTyped(string type, object value) { Type = type; Value = value; }
	}
	/// <summary>An enumeration token read from text (.NAME.).</summary>
	public sealed class StepEnum { public string Name; public StepEnum(string n) { Name = n; } }
	/// <summary>A reference read from text (#id).</summary>
	public sealed class StepRef { public int Id; public StepRef(int id) { Id = id; } }

	public static class ParserSTEP
	{
		static readonly CultureInfo ci = CultureInfo.InvariantCulture;
		/// <summary>Stands for a derived attribute, written as *.</summary>
		public static readonly object Derived = new object();

		/// <summary>A REAL always carries a decimal point: 1 is "1.", 1E-05 is "1.E-05".</summary>
		public static string DoubleToString(double d)
		{
			if (double.IsNaN(d) || double.IsInfinity(d)) return "$";
			string s = d.ToString("R", ci);
			if (s.IndexOf('.') < 0) { int e = s.IndexOfAny(new[] { 'E', 'e' }); s = e < 0 ? s + "." : s.Insert(e, "."); }
			return s;
		}
		public static string DoubleOptionalToString(double d) { return DoubleToString(d); }
		/// <summary>Apostrophes and backslashes are doubled, characters outside printable ASCII go in \X2\...\X0\.</summary>
		public static string Encode(string s)
		{
			var b = new StringBuilder("'");
			for (int i = 0; i < s.Length; i++)
			{
				char c = s[i];
				if (c >= 32 && c < 127) { b.Append(c == '\'' ? "''" : c == '\\' ? "\\\\" : c.ToString()); continue; }
				b.Append("\\X2\\");
				for (; i < s.Length && (s[i] < 32 || s[i] >= 127); i++) b.Append(((int)s[i]).ToString("X4"));
				b.Append("\\X0\\"); i--;
			}
			return b.Append('\'').ToString();
		}
		static string Decode(string s)
		{
			if (s.IndexOf('\\') < 0) return s;
			var b = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				if (s[i] != '\\') { b.Append(s[i]); continue; }
				if (string.CompareOrdinal(s, i, "\\\\", 0, 2) == 0) { b.Append('\\'); i++; }
				else if (string.CompareOrdinal(s, i, "\\X2\\", 0, 4) == 0)
				{
					i += 4;
					for (; i + 3 < s.Length && s[i] != '\\'; i += 4) b.Append((char)int.Parse(s.Substring(i, 4), NumberStyles.HexNumber));
					i += 3;
				}
				else if (string.CompareOrdinal(s, i, "\\X\\", 0, 3) == 0) { b.Append((char)int.Parse(s.Substring(i + 3, 2), NumberStyles.HexNumber)); i += 4; }
				else b.Append(s[i]);
			}
			return b.ToString();
		}
		/// <summary>One attribute value as STEP text.</summary>
		public static string Write(object v)
		{
			if (v == Derived) return "*";
			switch (v)
			{
				case null: return "$";
				case string s: return Encode(s);
				case double d: return DoubleToString(d);
				case float f: return DoubleToString(f);
				case int _: case long _: return Convert.ToString(v, ci);
				case bool b: return b ? ".T." : ".F.";
				case Enum e: return "." + e + ".";
				case Ifc.BaseClassIfc e: return e.StepId > 0 ? "#" + e.StepId : "$";
				case StepTyped t: return t.Type + "(" + Write(t.Value) + ")";
				case StepEnum e: return "." + e.Name + ".";
				case StepRef r: return "#" + r.Id;
				case IEnumerable l:
					var items = l.Cast<object>().Select(Write).ToList();
					return items.Count == 0 ? "$" : "(" + string.Join(",", items) + ")";
			}
			return Encode(v.ToString());
		}

		/// <summary>Reads the value at pos and moves past it and its comma. $ is null, * is
		/// Derived, numbers are double, lists are List&lt;object&gt;.</summary>
		public static object ReadValue(string s, ref int pos, int len) { return ReadValue(s, ref pos, len, out _); }
		static object ReadValue(string s, ref int pos, int len, out int end)
		{
			while (pos < len && char.IsWhiteSpace(s[pos])) pos++;
			object r = null;
			if (pos >= len) { end = pos; return null; }
			char c = s[pos];
			if (c == '$' || c == '*') { pos++; r = c == '*' ? Derived : null; }
			else if (c == '\'' || c == '"')
			{
				var b = new StringBuilder();
				for (pos++; pos < len; pos++)
				{
					if (s[pos] == c) { if (pos + 1 < len && s[pos + 1] == c) { b.Append(c); pos++; } else { pos++; break; } }
					else b.Append(s[pos]);
				}
				r = Decode(b.ToString());
			}
			else if (c == '.') { int e = s.IndexOf('.', pos + 1); r = new StepEnum(s.Substring(pos + 1, e - pos - 1)); pos = e + 1; }
			else if (c == '#') { int st = ++pos; while (pos < len && char.IsDigit(s[pos])) pos++; r = new StepRef(int.Parse(s.Substring(st, pos - st))); }
			else if (c == '(')
			{
				var l = new List<object>();
				for (pos++; ;)
				{
					while (pos < len && char.IsWhiteSpace(s[pos])) pos++;
					if (pos >= len || s[pos] == ')') { pos++; break; }
					l.Add(ReadValue(s, ref pos, len, out _));
				}
				r = l;
			}
			else if (char.IsLetter(c))
			{
				int st = pos; while (pos < len && s[pos] != '(') pos++;
				string type = s.Substring(st, pos - st).Trim(); pos++;
				object v = ReadValue(s, ref pos, len, out _);
				while (pos < len && s[pos] != ')') pos++;
				pos++; r = new StepTyped(type, v);
			}
			else
			{
				int st = pos; while (pos < len && "0123456789.eE+-".IndexOf(s[pos]) >= 0) pos++;
				r = double.Parse(s.Substring(st, pos - st), ci);
			}
			end = pos;
			while (pos < len && char.IsWhiteSpace(s[pos])) pos++;
			if (pos < len && s[pos] == ',') pos++;
			return r;
		}
		/// <summary>The text of the next value (e.g. ".SHELL."), moving past it and its comma.</summary>
		public static string StripField(string s, ref int pos, int len)
		{
			while (pos < len && char.IsWhiteSpace(s[pos])) pos++;
			int st = pos; ReadValue(s, ref pos, len, out int end);
			return s.Substring(st, end - st);
		}
		public static double StripDouble(string s, ref int pos, int len) { return ReadValue(s, ref pos, len) is double d ? d : double.NaN; }
		/// <summary>Splits an argument list into the texts of its values.</summary>
		public static List<string> SplitLineFields(string s)
		{
			int pos = s.IndexOf('(') + 1, len = s.LastIndexOf(')');
			if (len < 0) { pos = 0; len = s.Length; }
			var r = new List<string>();
			while (pos < len) r.Add(StripField(s, ref pos, len));
			return r;
		}

		const string b64 = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz_$";
		/// <summary>The 22 character IFC GlobalId of a Guid: its 128 bits (in the order the Guid is
		/// written) in base 64, the first character holding the top 2 bits.</summary>
		public static string EncodeGuid(Guid g)
		{
			string h = g.ToString("N");
			ulong hi = ulong.Parse(h.Substring(0, 16), NumberStyles.HexNumber), lo = ulong.Parse(h.Substring(16), NumberStyles.HexNumber);
			var c = new char[22];
			for (int i = 0; i < 22; i++)
			{
				int sh = (21 - i) * 6;
				ulong v = sh >= 64 ? hi >> (sh - 64) : sh + 6 <= 64 ? lo >> sh : (lo >> sh) | (hi << (64 - sh));
				c[i] = b64[(int)(v & 63)];
			}
			return new string(c);
		}
		public static Guid DecodeGuid(string s)
		{
			ulong hi = 0, lo = 0;
			foreach (char c in s) { hi = (hi << 6) | (lo >> 58); lo = (lo << 6) | (ulong)b64.IndexOf(c); }
			return new Guid(hi.ToString("x16") + lo.ToString("x16"));
		}
	}
}
