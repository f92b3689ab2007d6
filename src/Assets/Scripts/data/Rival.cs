using bririlin.unity.util;
using java.lang;
using main;

namespace Assets.Scripts.data
{
	// コンクールのライバル店
	public class Rival
	{
		public int id_;				// 識別ＩＤ
		public string name_;		// 店名
		public int charaId_;		// 表示キャラ

		public Rival(string src) {
			Load(src);
		}

		// Columns: id, name, chara id.
		public void Load(string src) {
			int i = 0;
			string[] datas = StringUtil.Split(src, "\t");
			id_ = JInteger.ParseInt(datas[i++]);
			name_ = datas[i++];
			charaId_ = JInteger.ParseInt(datas[i++]);
		}

		public static Rival GetRandomRival() {
			return AppData.rivalData_[AppData.Random(AppData.rivalData_.Length)];
		}

		// A random rival other than the one with exceptId; needs two rivals or more.
		public static Rival GetRandomRival(int exceptId) {
			int pick = AppData.Random(AppData.rivalData_.Length - 1);
			for (int i = 0; i < AppData.rivalData_.Length; i++) {
				if (AppData.rivalData_[i].id_ == exceptId) {
					continue;
				}
				if (pick == 0) {
					return AppData.rivalData_[i];
				}
				pick--;
			}
			return null;
		}

		public static int GetCharaId(int id) {
			return AppData.GetTargetRival(id).charaId_;
		}

		public static string GetName(int id) {
			return AppData.GetTargetRival(id).name_;
		}
	}
}
