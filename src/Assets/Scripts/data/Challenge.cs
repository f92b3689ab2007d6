using bririlin.unity.ui;
using bririlin.unity.util;
using java.io;
using java.lang;

namespace Assets.Scripts.data
{
	// チャレンジのデータ（kind_ 0 = なし、1 = 釣り、2 = 苗木、3 = 卵）
	public class Challenge
	{
		public int tagId_;			// 識別ＩＤ
		public string name_;		// チャレンジ名
		public int kind_;			// 種類
		public int targetId_;		// 対象（動物・植物のＩＤ）
		public int timeMax_;		// 制限時間（ゲーム内の秒）
		public int clearPoint_;		// 成功率100%になる得点
		public int time_;			// 経過時間
		public double opt1_;		// 得点
		public int opt2_;			// 回数
		public int randSeedVal_;	// 結果の乱数の種

		public Challenge() {
			tagId_ = -1;
			name_ = string.Empty;
		}

		public Challenge(string src) {
			name_ = string.Empty;
			Load(src);
		}

		// Columns: tag id, name, kind, target id, time limit (game seconds), clear point.
		public void Load(string src) {
			int i = 0;
			string[] datas = StringUtil.Split(src, "\t");
			tagId_ = JInteger.ParseInt(datas[i++]);
			name_ = datas[i++];
			kind_ = JInteger.ParseInt(datas[i++]);
			targetId_ = JInteger.ParseInt(datas[i++]);
			timeMax_ = JInteger.ParseInt(datas[i++]);
			clearPoint_ = JInteger.ParseInt(datas[i++]);
		}

		// dstへのデータコピー
		public void Copy(Challenge dst) {
			dst.tagId_ = tagId_;
			dst.name_ = name_;
			dst.kind_ = kind_;
			dst.targetId_ = targetId_;
			dst.timeMax_ = timeMax_;
			dst.clearPoint_ = clearPoint_;
			dst.time_ = time_;
			dst.opt1_ = opt1_;
			dst.opt2_ = opt2_;
			dst.randSeedVal_ = randSeedVal_;
		}

		public int GetKind() {
			return kind_;
		}

		public string GetName() {
			return name_;
		}

		public void AddTime(int add) {
			if (kind_ == 0) {
				return;
			}
			time_ += add;
		}

		// Score against the clear point in percent, 0 to 100.
		public int GetClearRate() {
			if (clearPoint_ <= 0) {
				return 100;
			}
			int rate = (int)(opt1_ * 100 / clearPoint_);
			if (rate < 0) {
				rate = 0;
			}
			if (rate > 100) {
				rate = 100;
			}
			return rate;
		}

		// One cheerer per full 25% of the clear rate, at most 4.
		public int GetCheerAmount() {
			return GetClearRate() / 25;
		}

		// Remaining time and clear rate under the top banner.
		public void Draw(Graphics g) {
			if (kind_ == 0) {
				return;
			}
			int rest = timeMax_ - time_;
			if (rest < 0) {
				rest = 0;
			}
			g.SetColor(22, 22, 22);
			g.DrawString("残り" + (rest / 3600) + "時間" + (rest / 60 % 60) + "分", 10, 42);
			g.DrawString("成功率" + GetClearRate() + "%", 230, 42, Graphics.PAINT_RIGHT);
		}

		// セーブデータ用: state and tag id; the master columns come back from challengeData_.
		public void Serialize(OutputStream os) {
			StreamUtil.WriteInt(os, tagId_);
			StreamUtil.WriteByte(os, kind_);
			StreamUtil.WriteInt(os, targetId_);
			StreamUtil.WriteInt(os, time_);
			StreamUtil.WriteDouble(os, opt1_);
			StreamUtil.WriteInt(os, opt2_);
			StreamUtil.WriteInt(os, randSeedVal_);
		}

		public void Deserialize(InputStream stream, bool nowChallenge) {
			tagId_ = StreamUtil.ReadInt(stream);
			kind_ = StreamUtil.ReadByte(stream);
			targetId_ = StreamUtil.ReadInt(stream);
			time_ = StreamUtil.ReadInt(stream);
			opt1_ = StreamUtil.ReadDouble(stream);
			opt2_ = StreamUtil.ReadInt(stream);
			randSeedVal_ = StreamUtil.ReadInt(stream);
			Challenge master = main.AppData.GetTargetChallenge(tagId_);
			if (master != null && master != this) {
				name_ = master.name_;
				timeMax_ = master.timeMax_;
				clearPoint_ = master.clearPoint_;
			}
		}
	}
}
