/*
 * Describes a 2x2 venue where two customers meet for an event. The constructor fills one
 * {direction, x, y} entry per participant slot and marks both slots as not arrived. Callers report
 * each arrival through SetHumanArriveReady, and IsStartOk waits for every slot counted by
 * attendId_. The state, event time, experience and optional tool all come from kind_ through the
 * static tables.
 */
using bririlin.unity.util;
using java.io;
using java.util;
using form;

namespace data
{
	// お客さん同士のイベント会場（Human.LotteryEvent の種類 0..12）
	public class EventArea
	{
		public const int KIND_ALL = 13;
		public const int SIZE = 2;				// 会場は 2x2
		public const int CAPACITY = 2;			// 参加人数
		public const int EVENT_TIME = 300;
		public const int EVENT_EXP = 10;
		public const int OPTION_TIME = 300;

		// 種類ごとのお客さんの状態（Human.STATE_*）
		public static int[] STATE_FROM_KIND = { 7, 25, 26, 21, 27, 29, 28, 0, 0, 10, 27, 0, 29 };
		// 種類ごとの道具（-1:なし、0..2 は Human.EventOptKindToDangeonKind で道具になる）
		public static int[] OPTION_FROM_KIND = { 0, -1, -1, 1, -1, -1, 2, -1, -1, -1, -1, -1, -1 };

		public int kind_;
		public int productId_;
		public int x_;
		public int y_;
		public int w_;
		public int h_;
		/// <summary>
		/// Starts at CAPACITY, the number of free places.
		/// </summary>
		public int capacity_;			// 空いている参加枠
		/// <summary>
		/// Also the number of participants so far. IsStartOk only checks slots below it.
		/// </summary>
		public int attendId_;			// 次の参加者の番号
		public Vector<int[]> humanPoint_ = new Vector<int[]>();	// 参加者ごとの {向き, x, y}
		/// <summary>
		/// Any state other than 0 counts as not arrived when saving.
		/// </summary>
		public int[] arrive_ = new int[CAPACITY];				// -1:未着 0:到着

		public EventArea() {
		}

		// 参加者 0 は左で右向き、参加者 1 は右で左向き
		public EventArea(int kind, int x, int y) {
			kind_ = kind;
			x_ = x;
			y_ = y;
			w_ = SIZE;
			h_ = SIZE;
			capacity_ = CAPACITY;
			attendId_ = 0;
			// Slot 0 stands on the area's own cell and slot 1 one cell to the right along x.
			humanPoint_.AddElement(new int[] { 1, x, y });
			humanPoint_.AddElement(new int[] { 3, x + 1, y });
			for (int i = 0; i < arrive_.Length; i++) {
				arrive_[i] = -1;
			}
			productId_ = GameForm.totalEventAreaProductId_++;
		}

		public int[] GetHumanArrivePos(int attendId) {
			// Returns a new {x, y} array, so callers cannot change the stored point.
			int[] p = humanPoint_.ElementAt(attendId);
			return new int[] { p[1], p[2] };
		}

		public int GetHumanArriveDir(int attendId) {
			return humanPoint_.ElementAt(attendId)[0];
		}

		public void SetHumanArriveReady(int attendId, int state) {
			arrive_[attendId] = state;
		}

		// 参加した人が全員着いたら始める
		public bool IsStartOk() {
			// When attendId_ is 0 the loop does not run and the event counts as ready. With
			// attendId_ 2 and arrive_ {0, -1}, it returns false.
			for (int i = 0; i < attendId_; i++) {
				if (arrive_[i] != 0) {
					return false;
				}
			}
			return true;
		}

		public int GetEventState(int attendId) {
			// Every participant gets the same state, chosen by kind_; for example, kind 3 gives
			// 21.
			return STATE_FROM_KIND[kind_];
		}

		public int GetEventTime(int attendId) {
			return EVENT_TIME;
		}

		// [0] 種類 [1] 参加者がもらう経験値
		public int[] GetEventExp() {
			return new int[] { kind_, EVENT_EXP };
		}

		public bool CheckHaveOption() {
			// Kind 0 maps to option 0 and so has a tool; kind 1 maps to -1 and does not.
			return GetOptionKind() != -1;
		}

		public int GetOptionKind() {
			return OPTION_FROM_KIND[kind_];
		}

		public int GetOptionTime() {
			return OPTION_TIME;
		}

		public void Serialize(OutputStream os) {
			StreamUtil.WriteByte(os, (byte)kind_);
			StreamUtil.WriteInt(os, productId_);
			// These values are written as single bytes, so only values that fit in a byte survive
			// a save.
			StreamUtil.WriteByte(os, (byte)x_);
			StreamUtil.WriteByte(os, (byte)y_);
			StreamUtil.WriteByte(os, (byte)w_);
			StreamUtil.WriteByte(os, (byte)h_);
			StreamUtil.WriteByte(os, (byte)capacity_);
			StreamUtil.WriteByte(os, (byte)attendId_);
			StreamUtil.WriteByte(os, (byte)humanPoint_.Size());
			for (int i = 0; i < humanPoint_.Size(); i++) {
				int[] p = humanPoint_.ElementAt(i);
				StreamUtil.WriteByte(os, (byte)p[0]);
				StreamUtil.WriteByte(os, (byte)p[1]);
				StreamUtil.WriteByte(os, (byte)p[2]);
			}
			for (int i = 0; i < arrive_.Length; i++) {
				// Only a 0 state is kept; anything else is reloaded as -1.
				StreamUtil.WriteBoolean(os, arrive_[i] == 0);
			}
		}

		public void Deserialize(InputStream stream) {
			kind_ = StreamUtil.ReadByte(stream);
			productId_ = StreamUtil.ReadInt(stream);
			x_ = StreamUtil.ReadByte(stream);
			y_ = StreamUtil.ReadByte(stream);
			w_ = StreamUtil.ReadByte(stream);
			h_ = StreamUtil.ReadByte(stream);
			capacity_ = StreamUtil.ReadByte(stream);
			attendId_ = StreamUtil.ReadByte(stream);
			int len = StreamUtil.ReadByte(stream);
			// Clears the constructor's two default points before adding the saved ones, so loading
			// does not double the list.
			humanPoint_.RemoveAllElements();
			for (int i = 0; i < len; i++) {
				int dir = StreamUtil.ReadByte(stream);
				int px = StreamUtil.ReadByte(stream);
				int py = StreamUtil.ReadByte(stream);
				humanPoint_.AddElement(new int[] { dir, px, py });
			}
			for (int i = 0; i < arrive_.Length; i++) {
				arrive_[i] = StreamUtil.ReadBoolean(stream) ? 0 : -1;
			}
		}
	}
}
