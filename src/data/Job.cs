/*
 * Holds one job row read from tab-separated text. The save holds only the level: Serialize and
 * Deserialize write and read lv_ alone, and the other fields come from the text.
 */
using bririlin.unity.util;
using java.io;
using java.lang;

namespace data
{
	// 仕事のマスターデータ（lv_ はセーブされる）
	public class Job : BaseData
	{
		public const int JOB_ALL = 8;			// Job.txt の行数

		public string name_;
		public int income_;
		public int staminaBoost_;
		public int vehicleId_;		// -1:乗り物なし
		public int[] needParam_ = new int[4];	// 就職に要るスポーツ、知性、センス、カリスマ
		public int lv_;

		public Job() {
			name_ = string.Empty;
			vehicleId_ = -1;
			// A job starts at level 1 with no vehicle until Load or Deserialize overwrites these
			// values.
			lv_ = 1;
		}

		public Job(string src) : this() {
			// Defaults are set first, so a loaded row keeps lv_ 1.
			Load(src);
		}

		// Column order: id, name, income, stamina boost, vehicle id, four needed stats.
		public void Load(string src) {
			int i = 0;
			string[] datas = StringUtil.Split(src, "\t");
			id_ = JInteger.ParseInt(datas[i++]);
			name_ = datas[i++];
			income_ = JInteger.ParseInt(datas[i++]);
			staminaBoost_ = JInteger.ParseInt(datas[i++]);
			vehicleId_ = JInteger.ParseInt(datas[i++]);
			// Reads exactly four stat columns after the vehicle id.
			for (int j = 0; j < needParam_.Length; j++) {
				needParam_[j] = JInteger.ParseInt(datas[i++]);
			}
		}

		public int GetIncome() {
			return income_;
		}

		public int GetStaminaBoost() {
			return staminaBoost_;
		}

		public int GetVehicleId() {
			return vehicleId_;
		}

		public int[] GetNeedParam() {
			// Returns the stored array itself, so changing it changes the job's requirements.
			return needParam_;
		}

		public void Serialize(OutputStream os) {
			StreamUtil.WriteInt(os, lv_);
		}

		public void Deserialize(InputStream stream) {
			lv_ = StreamUtil.ReadInt(stream);
		}
	}
}
