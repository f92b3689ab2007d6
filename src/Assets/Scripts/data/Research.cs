/*
 * Holds one research row (id, name, medal cost, unlocked vehicle) and offers static lookups into
 * researchData_ that BBSData uses for names and medal costs.
 */
using System.Linq;
using bririlin.unity.util;
using java.lang;

namespace Assets.Scripts.data
{
	// 研究のデータ
	public class Research
	{
		public const int RESEARCH_ALL = 2;	// Research.txt の行数

		public int id_;				// 研究ＩＤ（researchData_ の添字）
		public string name_;		// 研究名
		public int needMedal_;		// 必要なメダル
		public int vehicleId_;		// 終わると使える乗り物（-1:なし）

		public Research(string src) {
			Load(src);
		}

		// Columns: id, name, needed medals, vehicle id.
		public void Load(string src) {
			int i = 0;
			string[] datas = StringUtil.Split(src, "\t");
			id_ = JInteger.ParseInt(datas[i++]);
			name_ = datas[i++];
			needMedal_ = JInteger.ParseInt(datas[i++]);
			vehicleId_ = JInteger.ParseInt(datas[i++]);
		}

		public static string GetName(int id) {
			// ElementAt picks by position, not by id_, so row n must be the research with id n; an
			// id out of range throws ArgumentOutOfRangeException.
			return main.AppData.researchData_.ElementAt(id).name_;
		}

		public static int GetNeedMedal(int id) {
			return main.AppData.researchData_.ElementAt(id).needMedal_;
		}
	}
}
