/*
 * Holds one small map object's kind, position and per-kind timer, and decides in Update when it is
 * finished. Each constructor takes a serial from GameForm.totalDangeonToolProductId_ and sets
 * limitDepth_ from z. The longer overloads chain to the six-value constructor and then store val_
 * or iconId_. Update raises deleteFlag_, which DeleteFlag reports, while Draw, GetQuaX, GetQuaY
 * and CulcDepth place the object on screen.
 */
using bririlin.unity.ui;
using bririlin.unity.util;
using java.io;
using form;

namespace data
{
	// マップ上の小物（卵、雲、メダル、イベントの道具、エリアのアイコンなど）
	public class DangeonTool
	{
		public const int KIND_EGG = 0;
		public const int KIND_FALL = 1;			// 上から落ちてくる
		public const int KIND_CLOUD = 2;
		public const int KIND_FALL_LAND = 4;		// 落ちた先
		public const int KIND_MEDAL = 10;
		public const int KIND_ANIMAL_OK = 11;	// 動物が入れるエリアの印（opt_ はエリア生産ID）
		public const int KIND_AREA_ICON = 12;	// エリアのアイコン（iconId_）

		/// <summary>
		/// For example, a cloud (kind 2) draws sequence 102.
		/// </summary>
		public const int SEB_BASE = 100;			// resGame_ のシーケンス = SEB_BASE + kind_
		/// <summary>
		/// A medal lasts MEDAL_TIME frames plus two more for each unit of opt_.
		/// </summary>
		public const int MEDAL_TIME = 40;
		public const int FALL_LAND_TIME = 20;

		public int kind_;
		/// <summary>
		/// Each construction takes the next value of the shared counter, so no two tools built in
		/// one run get the same number.
		/// </summary>
		public int productId_;
		public double x_;
		public double y_;
		public double z_;
		public int opt_;
		public int val_;			// イベントの道具は残る時間、メダルは出た枚数
		public int iconId_;
		public int limitDepth_;
		public int frame_;
		public bool deleteFlag_;

		public DangeonTool() {
		}

		public DangeonTool(int kind, double x, double y, double z, int opt, Chip chip) {
			kind_ = kind;
			x_ = x;
			y_ = y;
			z_ = z;
			opt_ = opt;
			// Falling tools stop once z_ reaches this depth. With z of 0 or more, a falling tool
			// is removed on its first Update unless SetLimitDepth raises it first.
			limitDepth_ = (int)z;
			productId_ = GameForm.totalDangeonToolProductId_++;
		}

		public DangeonTool(int kind, double x, double y, double z, int opt, Chip chip, bool flag, int val) : this(kind, x, y, z, opt, chip) {
			val_ = val;
		}

		public DangeonTool(int kind, double x, double y, double z, int opt, Chip chip, bool flag, int val, bool flag2, int iconId) : this(kind, x, y, z, opt, chip, flag, val) {
			iconId_ = iconId;
		}

		// Every caller passes zeros for the last four values.
		public DangeonTool(int kind, double x, double y, double z, int opt, Chip chip, int v1, int v2, int v3, int val) : this(kind, x, y, z, opt, chip) {
			val_ = val;
		}

		public void Update() {
			// The modulo makes the count go back to 0 instead of overflowing to a negative value.
			frame_ = (frame_ + 1) % int.MaxValue;
			switch (kind_) {
				case KIND_FALL:
					// Moves down half a unit per frame. Dropping from 0 to a limit of 3 takes 6
					// updates.
					z_ += 0.5;
					if (z_ >= limitDepth_) {
						deleteFlag_ = true;
					}
					break;
				case KIND_FALL_LAND:
					if (frame_ >= FALL_LAND_TIME) {
						deleteFlag_ = true;
					}
					break;
				case KIND_CLOUD:
					// 右から左へ流れて、マップの外で消える
					x_ -= 0.02;
					if (x_ < -5) {
						deleteFlag_ = true;
					}
					break;
				case KIND_MEDAL:
					// With opt_ 3, the medal is removed at frame 46.
					if (frame_ >= MEDAL_TIME + opt_ * 2) {
						deleteFlag_ = true;
					}
					break;
				case 3:
				case 8:
				case 9:
				case 13:
					// イベントの道具はイベントの時間だけ置かれる
					if (frame_ >= val_) {
						deleteFlag_ = true;
					}
					break;
			}
		}

		public bool DeleteFlag() {
			return deleteFlag_;
		}

		public bool IsEgg() {
			return kind_ == KIND_EGG;
		}

		public bool IsCloud() {
			return kind_ == KIND_CLOUD;
		}

		// チャレンジ用の卵は opt_ -1 で置かれる（GameForm.GenerateChallengeEgg）
		public bool IsChallengeNow() {
			return IsEgg() && opt_ == -1;
		}

		// The only caller passes -1 as the second value.
		public void SetLimitDepth(int d, int unused) {
			// A cloud keeps the depth it was built with.
			if (kind_ != KIND_CLOUD) {
				limitDepth_ = d;
			}
		}

		public int GetQuaX() {
			// Isometric projection. At x 1, y 2, z 0, GetQuaX gives 84 and GetQuaY gives 14.
			return (int)(28f * (y_ + x_));
		}

		public int GetQuaY() {
			return (int)(14f * (y_ - x_)) + (int)(5f * z_);
		}

		public int CulcDepth() {
			// At x 1, y 2, this gives (2 - 1 + 1) * 14 = 28.
			return (int)((y_ - x_ + 1.0) * 14.0);
		}

		public void Draw(Graphics g, int x, int y) {
			ResourceManager res = main.AppData.GetInstance().resGame_;
			int seb = SEB_BASE + kind_;
			// Each picture is held for 4 updates. With 2 frames in the sequence, frame_ 10 shows
			// picture 0.
			int frame = frame_ / 4 % res.seb[seb].GetMaxFrame();
			// An area icon does not animate; iconId_ picks the picture.
			if (kind_ == KIND_AREA_ICON) {
				frame = iconId_;
			}
			res.DrawSeb(g, (float)x, (float)y, seb, frame);
		}

		public void Serialize(OutputStream os) {
			// kind_ is written as one byte. limitDepth_ and deleteFlag_ are not saved.
			StreamUtil.WriteByte(os, (byte)kind_);
			StreamUtil.WriteInt(os, productId_);
			StreamUtil.WriteDouble(os, x_);
			StreamUtil.WriteDouble(os, y_);
			StreamUtil.WriteDouble(os, z_);
			StreamUtil.WriteInt(os, opt_);
			StreamUtil.WriteInt(os, val_);
			StreamUtil.WriteInt(os, iconId_);
			StreamUtil.WriteInt(os, frame_);
		}

		public void Deserialize(InputStream stream) {
			kind_ = StreamUtil.ReadByte(stream);
			productId_ = StreamUtil.ReadInt(stream);
			x_ = StreamUtil.ReadDouble(stream);
			y_ = StreamUtil.ReadDouble(stream);
			z_ = StreamUtil.ReadDouble(stream);
			// Rebuilt from the saved depth, so a depth raised by SetLimitDepth goes back to
			// (int)z_ after loading.
			limitDepth_ = (int)z_;
			opt_ = StreamUtil.ReadInt(stream);
			val_ = StreamUtil.ReadInt(stream);
			iconId_ = StreamUtil.ReadInt(stream);
			frame_ = StreamUtil.ReadInt(stream);
		}
	}
}
