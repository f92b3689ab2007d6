using System.Collections.Generic;

namespace Assets.Scripts.data
{
	// 版号版の文字列差し替え
	public class MonkeyGaojiChange
	{
		// 差し替え表（元の文字列 → 版号版の文字列）
		public static Dictionary<string, string> changeTable_ = new Dictionary<string, string>();

		// Gives the licence-build replacement of str, or str itself when the table has none.
		public static string GetChangeToStr(string str) {
			string ret;
			if (str != null && changeTable_.TryGetValue(str, out ret)) {
				return ret;
			}
			return str;
		}
	}
}
