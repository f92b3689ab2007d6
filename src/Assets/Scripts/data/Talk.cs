using bririlin.unity.util;
using java.lang;

namespace Assets.Scripts.data
{
	// 会話のデータ
	public class Talk
	{
		public int talkTag_;		// 会話タグ
		public int charaId_;		// 話すキャラ（-1 = なし）
		public string text_;		// 本文（タブ区切りでページ）

		public Talk(string src) {
			Load(src);
		}

		// Columns: tag, chara id, then the text; any further columns are more pages and stay
		// tab-joined. A literal "\n" becomes a line break, as in text.txt.
		public void Load(string src) {
			string[] datas = StringUtil.Split(src, "\t");
			talkTag_ = JInteger.ParseInt(datas[0]);
			charaId_ = JInteger.ParseInt(datas[1]);
			text_ = string.Join("\t", datas, 2, datas.Length - 2).Replace("\\n", "\n");
		}
	}
}
