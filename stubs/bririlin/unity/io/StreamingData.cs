// Stand-in for the port framework's StreamingData: the ban-word list, one word a line, read
// from <AppContext.BaseDirectory>/res/banword.txt (missing file: no banned words).
using System.Collections.Generic;
using System.IO;

namespace bririlin.unity.io
{
	public class StreamingData
	{
		private static StreamingData instance_;
		private List<string> banWords_;

		public static StreamingData GetInstance()
		{
			if (instance_ == null) instance_ = new StreamingData();
			return instance_;
		}

		private void Load()
		{
			banWords_ = new List<string>();
			string f = Path.Combine(System.AppContext.BaseDirectory, "res", "banword.txt");
			if (!File.Exists(f)) return;
			foreach (string line in File.ReadAllLines(f))
			{
				string w = line.Trim().TrimStart('\uFEFF');
				if (w.Length > 0) banWords_.Add(w);
			}
		}

		// A coroutine: loads the list, then ends.
		public System.Collections.IEnumerator LoadBanWordData()
		{
			Load();
			yield break;
		}

		public bool CheckIfHaveBanWord(string text)
		{
			if (banWords_ == null) Load();
			if (text == null) return false;
			foreach (string w in banWords_)
			{
				if (text.IndexOf(w, System.StringComparison.OrdinalIgnoreCase) >= 0) return true;
			}
			return false;
		}
	}
}
