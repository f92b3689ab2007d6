// Stand-in for the port framework's Language: the text table (column 0 the source text,
// column 1 its translation) and the soft-label table (row = label id, same columns).
using System.Collections.Generic;

namespace bririlin.unity.util
{
	public static class Language
	{
		private static readonly string code_ = "zh-CN";
		private static readonly Dictionary<string, string> text_ = new Dictionary<string, string>();
		private static string[][] rows_ = new string[0][];
		private static string[][] soft_ = new string[0][];

		public static string Get() { return code_; }

		public static string GetLanguageCode() { return code_; }

		public static void SetTextTable(string[][] tab)
		{
			rows_ = tab;
			text_.Clear();
			foreach (string[] row in tab)
			{
				if (row.Length >= 2 && row[1].Length > 0) text_[row[0]] = row[1];
			}
		}

		public static void SetSoftLabelTable(string[][] tab) { soft_ = tab; }

		private static string Row(string[][] tab, int id)
		{
			if (id < 0 || id >= tab.Length || tab[id].Length == 0) return string.Empty;
			string[] row = tab[id];
			return row.Length >= 2 && row[1].Length > 0 ? row[1] : row[0];
		}

		// The label of soft-label id, translated when the row has a translation; "" if none.
		public static string GetSoftLabel(int id) { return Row(soft_, id); }

		// Row id of the text table, translated when the row has a translation; "" if none.
		public static string LT(int id) { return Row(rows_, id); }

		public static string TranslateText(string text, bool useTable)
		{
			string t;
			if (text != null && useTable && text_.TryGetValue(text, out t)) return t;
			return text;
		}

		// The translated text with the tab-separated args put into its <0>, <1>, ... places.
		public static string LT(string text, string args)
		{
			string t = TranslateText(text, true);
			return string.IsNullOrEmpty(args) ? t : StringUtil.Replace(t, args);
		}
	}
}
