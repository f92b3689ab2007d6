/*
 * Holds one contest row parsed from a tab-separated line: an id, a name, three difficulty values,
 * a winning score, five audience ids and twelve rating multipliers. Load fills the fields by
 * walking a running column index. Copy mirrors the same fields one by one, so a new column has to
 * be added to both methods in the same position.
 */
using bririlin.unity.util;
using java.lang;

namespace Assets.Scripts.data
{
	// コンクール（賞）のデータ
	public class Award
	{
		public int id_;				// 識別ＩＤ（allConcourLv_ の添字）
		public string name_;		// コンクール名
		public int diff_1;			// 難易度
		public int diff_2;
		public int diff_3;
		public double winPoint_;	// 優勝点
		public int audience1_;		// 観客（基礎データの人ＩＤ）
		public int audience2_;
		public int audience3_;
		public int audience4_;
		public int audience5_;
		public double mag1_;		// 評価倍率
		public double mag2_;
		public double mag3_;
		public double mag4_;
		public double mag5_;
		public double mag6_;
		public double mag7_;
		public double mag8_;
		public double mag9_;
		public double mag10_;
		public double mag11_;
		public double mag12_;

		/// <summary>
		/// The parameterless constructor marks the award as unset with id -1 and an empty name;
		/// every numeric field stays at zero.
		/// </summary>
		public Award() {
			id_ = -1;
			name_ = string.Empty;
		}

		public Award(string src) {
			Load(src);
		}

		// Columns: id, name, diff 1-3, win point, audience 1-5, mag 1-12.
		public void Load(string src) {
			int i = 0;
			// A row needs at least 23 columns (1 id, 1 name, 3 difficulties, 1 win point, 5
			// audiences, 12 multipliers); with fewer, datas[i++] runs past the array and throws
			// IndexOutOfRangeException, and extra columns are ignored.
			string[] datas = StringUtil.Split(src, "\t");
			id_ = JInteger.ParseInt(datas[i++]);
			name_ = datas[i++];
			diff_1 = JInteger.ParseInt(datas[i++]);
			diff_2 = JInteger.ParseInt(datas[i++]);
			diff_3 = JInteger.ParseInt(datas[i++]);
			// winPoint_ and the twelve multipliers are doubles but are read through
			// JInteger.ParseInt, so they only ever hold whole-number values.
			winPoint_ = JInteger.ParseInt(datas[i++]);
			audience1_ = JInteger.ParseInt(datas[i++]);
			audience2_ = JInteger.ParseInt(datas[i++]);
			audience3_ = JInteger.ParseInt(datas[i++]);
			audience4_ = JInteger.ParseInt(datas[i++]);
			audience5_ = JInteger.ParseInt(datas[i++]);
			mag1_ = JInteger.ParseInt(datas[i++]);
			mag2_ = JInteger.ParseInt(datas[i++]);
			mag3_ = JInteger.ParseInt(datas[i++]);
			mag4_ = JInteger.ParseInt(datas[i++]);
			mag5_ = JInteger.ParseInt(datas[i++]);
			mag6_ = JInteger.ParseInt(datas[i++]);
			mag7_ = JInteger.ParseInt(datas[i++]);
			mag8_ = JInteger.ParseInt(datas[i++]);
			mag9_ = JInteger.ParseInt(datas[i++]);
			mag10_ = JInteger.ParseInt(datas[i++]);
			mag11_ = JInteger.ParseInt(datas[i++]);
			mag12_ = JInteger.ParseInt(datas[i++]);
		}

		// Copies src into this award.
		public void Copy(Award src) {
			// Copy overwrites all 23 fields of this award with src's values, including id_, so
			// afterwards this award answers to src's id.
			id_ = src.id_;
			name_ = src.name_;
			diff_1 = src.diff_1;
			diff_2 = src.diff_2;
			diff_3 = src.diff_3;
			winPoint_ = src.winPoint_;
			audience1_ = src.audience1_;
			audience2_ = src.audience2_;
			audience3_ = src.audience3_;
			audience4_ = src.audience4_;
			audience5_ = src.audience5_;
			mag1_ = src.mag1_;
			mag2_ = src.mag2_;
			mag3_ = src.mag3_;
			mag4_ = src.mag4_;
			mag5_ = src.mag5_;
			mag6_ = src.mag6_;
			mag7_ = src.mag7_;
			mag8_ = src.mag8_;
			mag9_ = src.mag9_;
			mag10_ = src.mag10_;
			mag11_ = src.mag11_;
			mag12_ = src.mag12_;
		}

		public string GetName() {
			return name_;
		}
	}
}
