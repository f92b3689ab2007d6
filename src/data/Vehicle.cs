/*
 * Serves both as a vehicle master row and as the vehicle a customer is riding. A riding copy takes
 * its master fields from AppData.GetTargetVehicle through Copy. It then speeds up in UpDate. Only
 * the id and current speed are saved, and the rest is rebuilt from the id when loading.
 */
using bririlin.unity.util;
using java.io;
using java.lang;
using main;

namespace data
{
	// 乗り物（マスターデータとお客さんが乗っている物）
	public class Vehicle : BaseData
	{
		public const int VEHICLE_ALL = 8;		// Vehicle.txt の行数

		public string name_;
		public int rideType_;		// 0:自転車 1:ボード 2:立ち乗り 3:三輪車 4:キックボード 5:風船 6:段ボール
		public int imgId_;
		public int maxSpeed_;
		public float accel_;
		public float nowSpeed_;

		public Vehicle() {
			name_ = string.Empty;
		}

		public Vehicle(string src) : this() {
			Load(src);
		}

		public Vehicle(int id) : this() {
			// Copy does not touch nowSpeed_, so a new vehicle starts at speed 0.
			AppData.GetTargetVehicle(id).Copy(this);
		}

		// Column order: id, name, ride type, image, max speed, acceleration (per 10 frames).
		public void Load(string src) {
			int i = 0;
			string[] datas = StringUtil.Split(src, "\t");
			id_ = JInteger.ParseInt(datas[i++]);
			name_ = datas[i++];
			rideType_ = JInteger.ParseInt(datas[i++]);
			imgId_ = JInteger.ParseInt(datas[i++]);
			maxSpeed_ = JInteger.ParseInt(datas[i++]);
			// The column is stored in tenths. A value of 15 gives 1.5 per UpDate.
			accel_ = JInteger.ParseInt(datas[i++]) / 10f;
		}

		public void Copy(Vehicle dst) {
			dst.id_ = id_;
			dst.name_ = name_;
			dst.rideType_ = rideType_;
			dst.imgId_ = imgId_;
			dst.maxSpeed_ = maxSpeed_;
			dst.accel_ = accel_;
		}

		// 走っている間だけ呼ばれ、最高速まで加速する
		public void UpDate() {
			// With accel 1.5 and maxSpeed 6, speed goes 1.5, 3, 4.5, then 6, and stays there.
			nowSpeed_ += accel_;
			if (nowSpeed_ > maxSpeed_) {
				nowSpeed_ = maxSpeed_;
			}
		}

		public void DoMaxSpeed() {
			nowSpeed_ = maxSpeed_;
		}

		public int GetSpeed() {
			// Truncates toward zero, so 4.5 reads as 4.
			return (int)nowSpeed_;
		}

		public int GetRideType() {
			return rideType_;
		}

		public int GetImgId() {
			return imgId_;
		}

		// セーブデータ用（マスター部分は id_ から戻す）
		public void Serialize(OutputStream os) {
			StreamUtil.WriteInt(os, id_);
			StreamUtil.WriteFloat(os, nowSpeed_);
		}

		public void Deserialize(InputStream stream) {
			id_ = StreamUtil.ReadInt(stream);
			// The id must be read first to choose the master row. The speed read afterwards
			// replaces the one left by Copy.
			AppData.GetTargetVehicle(id_).Copy(this);
			nowSpeed_ = StreamUtil.ReadFloat(stream);
		}
	}
}
