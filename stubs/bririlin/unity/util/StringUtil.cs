// Stand-in for the port framework's StringUtil: text files from a jar, splitting, "<n>"
// placeholders and padding.
using System.Collections.Generic;

namespace bririlin.unity.util
{
	public static class StringUtil
	{
		// The lines of a UTF-8 text entry of the jar (line ends dropped, trailing blank lines
		// dropped), or null when the jar has no such entry.
		public static string[] LoadStringArray(bririlin.unity.io.JarInflater jar, string name)
		{
			byte[] b = jar.GetData(name);
			if (b == null) return null;
			string text = System.Text.Encoding.UTF8.GetString(b).TrimStart('\uFEFF').Replace("\r\n", "\n").Replace('\r', '\n');
			List<string> lines = new List<string>(text.Split('\n'));
			while (lines.Count > 0 && lines[lines.Count - 1].Length == 0) lines.RemoveAt(lines.Count - 1);
			return lines.ToArray();
		}

		// Splits src at each sep (ignoreCase: sep matched in any case). skipEmpty drops empty
		// pieces; trim trims each piece.
		public static string[] Split(string src, string sep, bool skipEmpty = false, bool trim = false, bool ignoreCase = false)
		{
			string[] parts = ignoreCase
				? System.Text.RegularExpressions.Regex.Split(src, System.Text.RegularExpressions.Regex.Escape(sep), System.Text.RegularExpressions.RegexOptions.IgnoreCase)
				: src.Split(sep);
			List<string> ret = new List<string>();
			foreach (string p in parts)
			{
				string q = trim ? p.Trim() : p;
				if (skipEmpty && q.Length == 0) continue;
				ret.Add(q);
			}
			return ret.ToArray();
		}

		// Puts the tab-separated args into the placeholders <0>, <1>, ... of text.
		public static string Replace(string text, string args)
		{
			if (text == null || args == null) return text;
			string[] a = args.Split('\t');
			for (int i = 0; i < a.Length; i++) text = text.Replace("<" + i + ">", a[i]);
			return text;
		}

		public static string Replace(string text, string from, string to)
		{
			return text.Replace(from, to ?? string.Empty);
		}

		// Pads s with c to len characters: on the left (right-aligned) unless right is false.
		public static string FormatString(string s, int len, char c, bool right = true)
		{
			return right ? s.PadLeft(len, c) : s.PadRight(len, c);
		}
	}
}
