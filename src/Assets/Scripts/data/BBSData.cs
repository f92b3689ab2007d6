/*
 * Models one board entry: an item request, a block request, an investment or a research, from
 * creation through to save. The six-argument constructor takes a fresh product id from GameForm's
 * counter, sets a deadline from the game clock, and fills the need and reward fields for its kind.
 * Update then recomputes achieve_ from the item and block holdings, the secured money or the medal
 * count; CheckEraseMySelf reports expired entries; and the Draw methods show the level, a blinking
 * OK and the reward genre. Serialize and Deserialize handle the same 22 fields in the same order,
 * so both must change together.
 */
using bririlin.unity.ui;
using bririlin.unity.util;
using java.io;
using form;
using main;

namespace Assets.Scripts.data
{
	// 掲示板（依頼・投資・研究）の１件。kind_ 0 = アイテム依頼、1 = ブロック依頼、2 = 投資、3 = 研究
	public class BBSData
	{
		// 報酬の種類名（Human.GetReward の種類と同じ並び）
		static readonly string[] REWARD_GENRE = { "お金", "施設", "生き物", "投資", "研究", "依頼", "依頼", "ﾁｬﾚﾝｼﾞ", "ｱｲﾃﾑ", "ﾌﾞﾛｯｸ" };

		public int productId_;			// 生成ＩＤ
		public int id_;					// データＩＤ（投資・研究ＩＤ、依頼の対象）
		public int kind_;
		public string name_;
		public int charaId_;			// 依頼主（基礎データの人ＩＤ）
		public bool keyFlag_;			// 期限あり
		public bool achieve_;			// 達成できる
		public bool newFlag_;
		public int order_;				// 並び順
		public long endTime_;			// 期限（ゲーム内の通算秒）
		public int lv_;
		public int needItem_;
		public int needItemAmount_;
		public int needBlock_;
		public int needBlockAmount_;
		public int needMoney_;			// 研究に要るメダル
		public int needAmount_;			// 投資・研究ではそのＩＤ
		public int rewardKind_;
		public int rewardVal_;
		public int rewardAmount_;
		public int firstRewardKind_;
		public int firstRewardVal_;

		/// <summary>
		/// firstRewardKind_ starts at -1, while every other int stays 0 unless the constructor for
		/// a kind sets it.
		/// </summary>
		public BBSData() {
			name_ = string.Empty;
			firstRewardKind_ = -1;
		}

		// dataKind is the investment or research id for kinds 2 and 3, and the item or block kind
		// asked for by kinds 0 and 1. lifeTime is in game seconds.
		public BBSData(bool keyFlag, int kind, int lifeTime, int order, bool achieve, int dataKind) : this() {
			// Post-increment: this entry takes the counter's current value and the shared counter
			// moves on, so the next entry gets the next number.
			productId_ = GameForm.totalBbsDataProductId_++;
			keyFlag_ = keyFlag;
			kind_ = kind;
			// The deadline is absolute game time. For example, an entry created at game second
			// 1000 with lifeTime 3600 gets endTime_ 4600.
			endTime_ = GetNowTime() + lifeTime;
			order_ = order;
			achieve_ = achieve;
			id_ = dataKind;
			// -1 marks "no item" and "no block"; kinds 2 and 3 keep both markers.
			needItem_ = -1;
			needBlock_ = -1;
			rewardAmount_ = 1;
			// A kind outside 0-3 matches no case and keeps an empty name, rewardKind_ 0 and
			// rewardVal_ 0.
			switch (kind) {
			case 0:
				needItem_ = dataKind;
				needItemAmount_ = 1;
				name_ = AppData.GetTargetItem(dataKind).name_ + "の依頼";
				rewardKind_ = 0;
				// Both request kinds pay reward kind 0, which is REWARD_GENRE's first entry, with
				// the value 1000.
				rewardVal_ = 1000;
				break;
			case 1:
				needBlock_ = dataKind;
				needBlockAmount_ = 1;
				name_ = AppData.GetTargetBlock(dataKind).name_ + "の依頼";
				rewardKind_ = 0;
				rewardVal_ = 1000;
				break;
			case 2:
				needAmount_ = dataKind;
				name_ = Invest.GetName(dataKind);
				// Investments pay reward kind 3 and research pays kind 4, both with the data id as
				// the value; these match positions 3 and 4 of REWARD_GENRE.
				rewardKind_ = 3;
				rewardVal_ = dataKind;
				break;
			case 3:
				needAmount_ = dataKind;
				name_ = Research.GetName(dataKind);
				// The medal cost is copied once, here, so Update compares against this snapshot
				// rather than the current master value.
				needMoney_ = Research.GetNeedMedal(dataKind);
				rewardKind_ = 4;
				rewardVal_ = dataKind;
				break;
			}
		}

		// Game time in seconds since the start: ints[0] year, [1] month, [2] day (4 a month),
		// [3] second of the day.
		static long GetNowTime() {
			int[] t = AppData.GetInstance().save_.ints;
			// The 12L makes the whole product long arithmetic, so large years do not overflow int.
			// Example: year 1, month 2, day 3, second 100 gives ((12+2)*4+3)*86400+100 =
			// 59*86400+100 = 5,097,700.
			return ((t[0] * 12L + t[1]) * 4 + t[2]) * 86400L + t[3];
		}

		public int GetLv() {
			return lv_;
		}

		public long GetNeedMoneyInvest() {
			return Invest.GetCost(needAmount_);
		}

		// Refreshes whether the request can be fulfilled now.
		public void Update() {
			switch (kind_) {
			case 0:
				// For kind 0, needItem_ is the item kind set by the constructor, and it is used
				// directly as the index into haveItemAll_.
				achieve_ = GameForm.haveItemAll_[needItem_] >= needItemAmount_;
				break;
			case 1:
				achieve_ = GameForm.haveBlockAll_[needBlock_] >= needBlockAmount_;
				break;
			case 2:
				// The investment cost is looked up from the master on every call through
				// needAmount_, which holds the investment id.
				achieve_ = AppData.GetInstance().secureMoney_.Get() >= GetNeedMoneyInvest();
				break;
			case 3:
				achieve_ = GameForm.GetWanpakuMedal() >= needMoney_;
				break;
			}
		}

		// Only entries with a deadline expire.
		public bool CheckEraseMySelf() {
			// Without keyFlag_ an entry is not reported as expired, whatever endTime_ holds.
			return keyFlag_ && GetNowTime() >= endTime_;
		}

		public void DrawLevel(Graphics g, int x, int y) {
			g.SetColor(22, 22, 22);
			// lv_ is zero-based and is shown plus one, so lv_ 0 reads "Lv1", right-aligned at x.
			g.DrawString("Lv" + (lv_ + 1), x, y + 5, Graphics.PAINT_RIGHT);
		}

		// Blinks every 8 frames while the request can be fulfilled.
		public void DrawOK(Graphics g, int x, int y, int frame) {
			// frame / 8 % 2 splits frames into groups of 8: frames 0-7 show the text, 8-15 hide
			// it, 16-23 show it again.
			if (!achieve_ || frame / 8 % 2 != 0) {
				return;
			}
			g.SetColor(255, 32, 32);
			g.DrawString("OK", x, y);
		}

		public void DrawRewardGenreIcon(Graphics g, int x, int y) {
			// Reward kinds outside the table, including -1, draw nothing.
			if (rewardKind_ < 0 || rewardKind_ >= REWARD_GENRE.Length) {
				return;
			}
			g.SetColor(22, 22, 22);
			g.DrawString(REWARD_GENRE[rewardKind_], x, y + 3);
		}

		// セーブデータ用
		public void Serialize(OutputStream os) {
			StreamUtil.WriteInt(os, productId_);
			StreamUtil.WriteInt(os, id_);
			StreamUtil.WriteByte(os, kind_);
			StreamUtil.WriteString(os, name_);
			StreamUtil.WriteInt(os, charaId_);
			StreamUtil.WriteBoolean(os, keyFlag_);
			StreamUtil.WriteBoolean(os, achieve_);
			StreamUtil.WriteBoolean(os, newFlag_);
			StreamUtil.WriteInt(os, order_);
			StreamUtil.WriteLong(os, endTime_);
			StreamUtil.WriteInt(os, lv_);
			StreamUtil.WriteInt(os, needItem_);
			StreamUtil.WriteInt(os, needItemAmount_);
			StreamUtil.WriteInt(os, needBlock_);
			StreamUtil.WriteInt(os, needBlockAmount_);
			StreamUtil.WriteInt(os, needMoney_);
			StreamUtil.WriteInt(os, needAmount_);
			StreamUtil.WriteInt(os, rewardKind_);
			StreamUtil.WriteInt(os, rewardVal_);
			StreamUtil.WriteInt(os, rewardAmount_);
			StreamUtil.WriteInt(os, firstRewardKind_);
			StreamUtil.WriteInt(os, firstRewardVal_);
		}

		public void Deserialize(InputStream stream) {
			productId_ = StreamUtil.ReadInt(stream);
			id_ = StreamUtil.ReadInt(stream);
			kind_ = StreamUtil.ReadByte(stream);
			name_ = StreamUtil.ReadString(stream);
			charaId_ = StreamUtil.ReadInt(stream);
			keyFlag_ = StreamUtil.ReadBoolean(stream);
			achieve_ = StreamUtil.ReadBoolean(stream);
			newFlag_ = StreamUtil.ReadBoolean(stream);
			order_ = StreamUtil.ReadInt(stream);
			endTime_ = StreamUtil.ReadLong(stream);
			lv_ = StreamUtil.ReadInt(stream);
			needItem_ = StreamUtil.ReadInt(stream);
			needItemAmount_ = StreamUtil.ReadInt(stream);
			needBlock_ = StreamUtil.ReadInt(stream);
			needBlockAmount_ = StreamUtil.ReadInt(stream);
			needMoney_ = StreamUtil.ReadInt(stream);
			needAmount_ = StreamUtil.ReadInt(stream);
			rewardKind_ = StreamUtil.ReadInt(stream);
			rewardVal_ = StreamUtil.ReadInt(stream);
			rewardAmount_ = StreamUtil.ReadInt(stream);
			firstRewardKind_ = StreamUtil.ReadInt(stream);
			firstRewardVal_ = StreamUtil.ReadInt(stream);
		}
	}
}
