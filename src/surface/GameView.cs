using bririlin.unity.surface;
using bririlin.unity.ui;

namespace surface {
	// ゲーム画面 (240 wide logical canvas) とタッチ領域: areas go to the Canvas for this frame's draw
	public class GameView {
		// 値がキー入力になるタッチ領域 (a tap presses the key)
		public const int KEYID_LEFT = Canvas.KEYID_BASE | Def.KEYCODE_LEFT;
		public const int KEYID_UP = Canvas.KEYID_BASE | Def.KEYCODE_UP;
		public const int KEYID_RIGHT = Canvas.KEYID_BASE | Def.KEYCODE_RIGHT;
		public const int KEYID_DOWN = Canvas.KEYID_BASE | Def.KEYCODE_DOWN;
		public const int KEYID_SELECT = Canvas.KEYID_BASE | Def.KEYCODE_SELECT;
		public const int KEYID_SOFT1 = Canvas.KEYID_BASE | Def.KEYCODE_SOFT1;
		public const int KEYID_SOFT2 = Canvas.KEYID_BASE | Def.KEYCODE_SOFT2;

		// タッチ値の種類 (high 16 bits) と行番号 (low 16 bits)
		public const int TOUCH_MASK = unchecked((int)0xFFFF0000);
		public const int TOUCH_SELECT = 0x00010000;

		private static GameView instance_ = null;
		public static GameView GetInstance() {
			if (instance_ == null) {
				instance_ = new GameView();
			}
			return instance_;
		}

		public int GetGameWidth() {
			return Canvas.GetInstance().GetWidth();
		}

		public int GetGameHeight() {
			return Canvas.GetInstance().GetHeight();
		}

		// 論理座標から画面への倍率
		public float GetScaleRatio() {
			return 1f;
		}

		// 押したままのタッチが id の領域で始まったか: the Canvas delivers every touch (down, moves,
		// up) within one frame's input step, so no touch is still held while the forms draw
		public bool CheckFirstTouch(int id) {
			return false;
		}

		// この描画で登録したタッチ領域を消す
		public void ClearTouchComponent() {
			Canvas.GetInstance().ClearTouchAreas();
		}

		// 画面効果 (kind 2: touch mark on arg_); kept for the caller, nothing is drawn
		public class Effect {
			public int kind_, x_, y_, life_;
			public object arg_;
		}

		public Effect AddEffect(int kind, int x, int y, int life, object arg) {
			Effect e = new Effect();
			e.kind_ = kind;
			e.x_ = x;
			e.y_ = y;
			e.life_ = life;
			e.arg_ = arg;
			return e;
		}

		public static void AddTouch(Graphics g, int id, int x, int y, int w, int h, int value, TouchOption option) {
			Canvas.GetInstance().AddTouchArea(g, id, x, y, w, h, value, option);
		}

		public static void AddTouch(Graphics g, int id, int x, int y, int w, int h, int value) {
			AddTouch(g, id, x, y, w, h, value, null);
		}

		// 決定キーになる領域
		public static void AddTouch(Graphics g, int id, int x, int y, int w, int h) {
			AddTouch(g, id, x, y, w, h, KEYID_SELECT, null);
		}

		// 画面全体が決定キー
		public static void AddTouch(int id) {
			AddTouch(null, id, 0, 0, GetInstance().GetGameWidth(), GetInstance().GetGameHeight(), KEYID_SELECT, null);
		}

		// セブの frame 番の絵の範囲 (union of its layers: [4],[5] size, [6],[7] position)
		public static void AddTouch(Graphics g, int id, int x, int y, Seb seb, int frame, int value) {
			if (seb == null || frame < 0 || frame >= seb.GetMaxFrame()) {
				return;
			}
			int l = int.MaxValue, t = int.MaxValue, r = int.MinValue, b = int.MinValue;
			foreach (int[] a in seb.GetSprites(frame)) {
				l = System.Math.Min(l, a[6]);
				t = System.Math.Min(t, a[7]);
				r = System.Math.Max(r, a[6] + a[4]);
				b = System.Math.Max(b, a[7] + a[5]);
			}
			if (l < r && t < b) {
				AddTouch(g, id, x + l, y + t, r - l, b - t, value, null);
			}
		}
	}
}
