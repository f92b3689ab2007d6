using System.Collections;
using System.Collections.Generic;

namespace Assets.Scripts.data
{
	// 版号（ライセンス）版の設定
	public class MonkeyForBanhao
	{
		// 版号版か（名前・説明文を差し替える）
		public static bool USEBANHAO = false;

		static MonkeyForBanhao instance_;
		bool copied_;

		public static MonkeyForBanhao GetInstance() {
			if (instance_ == null) {
				instance_ = new MonkeyForBanhao();
			}
			return instance_;
		}

		// First-run copy of the shipped storage. Store 1 is read in place from the shipped
		// records, so there is nothing to copy: the first run only marks the copy done.
		public IEnumerator FirstTimeCopyStorage() {
			if (copied_) {
				yield break;
			}
			copied_ = true;
			yield return null;
		}

		// 差し替え前の名前
		public class HumanNameList
		{
			public static List<string> list_ = new List<string>();

			public static void Add(string name) {
				list_.Add(name);
			}
		}

		// 差し替え前の説明文
		public class HumanExplainList
		{
			public static List<string> list_ = new List<string>();

			public static void Add(string explain) {
				list_.Add(explain);
			}
		}
	}
}
