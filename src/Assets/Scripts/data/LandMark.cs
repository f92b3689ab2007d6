/*
 * Parses one landmark row: an id, a name, the chip the landmark applies to, four sub-skill ids and
 * four stock limits. targetChip_ resolves the chip through AppData on every read rather than
 * storing a reference.
 */
using bririlin.unity.util;
using java.lang;
using data;

namespace Assets.Scripts.data
{
	// ランドマーク（強化できる施設）のデータ
	public class LandMark
	{
		public const int KIND_LANDMARK_ALL = 1;	// LandMark.txt の行数

		public int id_;				// 識別ＩＤ
		public string name_;		// ランドマーク名
		public int chipTagId_;		// 対象チップのＩＤ
		public int skillID_1;		// サブスキルＩＤ
		public int skillID_2;
		public int skillID_3;
		public int skillID_4;
		public int stockParam_1;	// 資材の上限
		public int stockParam_2;
		public int stockParam_3;
		public int stockParam_4;

		// The chip master entry of chipTagId_.
		public Chip targetChip_ {
			// Because this lookup runs on each access, it always reflects the chip master that
			// AppData currently holds for chipTagId_.
			get { return main.AppData.GetTargetChip(chipTagId_); }
		}

		public LandMark(string src) {
			Load(src);
		}

		// Columns: id, name, chip id, sub skill ids 1-4, stock params 1-4.
		public void Load(string src) {
			int i = 0;
			// A row needs at least 11 columns (id, name, chip id, 4 skills, 4 stocks); with fewer,
			// datas[i++] throws IndexOutOfRangeException.
			string[] datas = StringUtil.Split(src, "\t");
			id_ = JInteger.ParseInt(datas[i++]);
			name_ = datas[i++];
			chipTagId_ = JInteger.ParseInt(datas[i++]);
			skillID_1 = JInteger.ParseInt(datas[i++]);
			skillID_2 = JInteger.ParseInt(datas[i++]);
			skillID_3 = JInteger.ParseInt(datas[i++]);
			skillID_4 = JInteger.ParseInt(datas[i++]);
			stockParam_1 = JInteger.ParseInt(datas[i++]);
			stockParam_2 = JInteger.ParseInt(datas[i++]);
			stockParam_3 = JInteger.ParseInt(datas[i++]);
			stockParam_4 = JInteger.ParseInt(datas[i++]);
		}

		public string GetName() {
			return name_;
		}
	}
}
