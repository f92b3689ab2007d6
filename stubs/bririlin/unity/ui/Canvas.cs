// Stand-in for the port framework's canvas (bririlin.unity.ui.Canvas): the screen singleton.
// Key states come from the host (Player/tests) as one-frame presses, as pulse,
// repeat and state masks (mask = 1 << key code). Touches (taps, drags, pinches) are routed to the
// touch areas the forms registered during the last frame's draw, unless the host's QR-code view is
// up (QRCodeView). Soft labels and the browser URL are kept.
using System.Collections.Generic;
using bririlin.unity.form;
using bririlin.unity.surface;

namespace bririlin.unity.ui
{
	public class Canvas
	{
		private const int REPEAT_DELAY = 8, REPEAT_EVERY = 2;
		private static Canvas instance_;

		private readonly Graphics graphics_ = new Graphics();
		private int width_ = 240, height_ = 280;
		private string softL_ = "", softR_ = "";

		private int state_, pulse_, repeat_, heldFrames_;
		private int once_;
		private readonly Queue<int[]> touches_ = new Queue<int[]>();
		private List<TouchComponent> areas_ = new List<TouchComponent>();
		private List<TouchComponent> lastAreas_ = new List<TouchComponent>();

		public static string LastBrowserUrl;

		public static Canvas GetInstance()
		{
			if (instance_ == null) {
				instance_ = new Canvas();
			}
			return instance_;
		}

		public void SetSize(int width, int height) { width_ = width; height_ = height; }
		public int GetWidth() { return width_; }
		public int GetHeight() { return height_; }
		public Graphics GetGraphics() { return graphics_; }
		public void SetDisplayCurrent(IApplication app) { }
		public void SetBackground(int color) { }

		public static void OpenBrowser(string url) { LastBrowserUrl = url; }

		// ---- keys ----
		public bool CheckKeyState(int mask) { return (state_ & mask) != 0; }
		public bool CheckKeyPulse(int mask) { return (pulse_ & mask) != 0; }
		public bool CheckKeyRepeat(int mask) { return (repeat_ & mask) != 0; }
		public int GetKeypadState() { return state_; }

		/// <summary>Injection: the keys of mask are down for the next frame only.</summary>
		public static void PressKey(int mask) { GetInstance().once_ |= mask; }

		// ---- touches ----
		/// <summary>Injection: a tap at x,y (screen coordinates), delivered at the next frame.</summary>
		public static void Tap(int x, int y) { GetInstance().touches_.Enqueue(new int[] { x, y }); }
		/// <summary>Injection: a drag from x1,y1 to x2,y2, delivered at the next frame.</summary>
		public static void Drag(int x1, int y1, int x2, int y2) { GetInstance().touches_.Enqueue(new int[] { x1, y1, x2, y2 }); }
		/// <summary>Injection: a pinch at x,y whose fingers move amount apart (negative: together), delivered at the next frame.</summary>
		public static void Pinch(int x, int y, int amount) { GetInstance().touches_.Enqueue(new int[] { x, y, amount }); }

		/// <summary>Registers a touch area for this frame; x,y are relative to g's origin (g may be null).</summary>
		public void AddTouchArea(Graphics g, int id, int x, int y, int w, int h, int value, TouchOption option)
		{
			TouchComponent c = new TouchComponent();
			c.id = id;
			c.x = x + (g == null ? 0 : g.GetOriginX());
			c.y = y + (g == null ? 0 : g.GetOriginY());
			c.w = w;
			c.h = h;
			c.value = value;
			c.option = option;
			areas_.Add(c);
		}

		public void ClearTouchAreas() { areas_.Clear(); }
		/// <summary>The touch areas of the last finished draw (the ones taps are routed to).</summary>
		public List<TouchComponent> GetTouchAreas() { return lastAreas_; }

		// ---- soft labels ----
		public void SetSoftLabel(string left, string right) { softL_ = left; softR_ = right; }
		public void UpdateSoftLabel() { }
		public string GetSoftLabelL() { return softL_; }
		public string GetSoftLabelR() { return softR_; }

		// ---- frame step (called by IApplication.Frame) ----
		internal void BeginFrame()
		{
			int now = once_;
			once_ = 0;
			// The host's QR-code view, while up, takes back and the touches.
			if ((touches_.Count > 0 || (now & Def.KEY_SOFT2) != 0) && QRCodeView.Close()) {
				touches_.Clear();
				now &= ~Def.KEY_SOFT2;
			}
			int prev = state_;
			state_ = now;
			ApplyKeys(prev);
			while (touches_.Count > 0) {
				int[] t = touches_.Dequeue();
				if (t.Length == 2) {
					DeliverTap(t[0], t[1]);
				} else if (t.Length == 3) {
					DeliverPinch(t[0], t[1], t[2]);
				} else {
					DeliverDrag(t[0], t[1], t[2], t[3]);
				}
			}
			if (state_ != now) {
				ApplyKeys(prev);
			}
		}

		private void ApplyKeys(int prev)
		{
			pulse_ = state_ & ~prev;
			heldFrames_ = state_ == 0 || pulse_ != 0 ? 0 : heldFrames_ + 1;
			repeat_ = pulse_ | (heldFrames_ >= REPEAT_DELAY && (heldFrames_ - REPEAT_DELAY) % REPEAT_EVERY == 0 ? state_ : 0);
		}

		internal void BeginDraw()
		{
			Graphics.ClearDrawn();
			areas_ = new List<TouchComponent>();
			graphics_.ResetState();
		}

		internal void EndDraw() { lastAreas_ = areas_; }

		private TouchComponent FindArea(int x, int y)
		{
			for (int i = lastAreas_.Count - 1; i >= 0; i--) {
				if (lastAreas_[i].Contains(x, y)) {
					return lastAreas_[i];
				}
			}
			return null;
		}

		private static FormBase TopForm()
		{
			IApplication app = IApplication.GetCurrentApp();
			FormManagerBase fm = app == null ? null : app.GetFormManager();
			return fm == null ? null : fm.GetTopForm();
		}

		private static TouchEvent Event(TouchComponent c, int type, int x, int y, float dx, float dy)
		{
			TouchEvent e = new TouchEvent();
			e.component = c;
			e.type = type;
			e.x = x;
			e.y = y;
			e.dx = dx;
			e.dy = dy;
			return e;
		}

		/// <summary>
		/// Down, tap then up go to the top form's OnTouchEvent (false on down or up consumes). Then a key area
		/// (value = KEYID_BASE | key code) presses its key; a scroll area (option values
		/// {count, shown, ...}) sets the value from the position; other areas set the tapped index
		/// (value &amp; 0xFFFF) through SetTouchValue, and a tap on the index already selected
		/// (GetTouchValue) presses select.
		/// </summary>
		private void DeliverTap(int x, int y)
		{
			TouchComponent c = FindArea(x, y);
			FormBase form = TopForm();
			if (c == null || form == null) {
				return;
			}
			bool down = form.OnTouchEvent(Event(c, TouchEvent.DOWN, x, y, 0, 0));
			form.OnTouchEvent(Event(c, TouchEvent.TAP, x, y, 0, 0));
			if (!form.OnTouchEvent(Event(c, TouchEvent.UP, x, y, 0, 0)) || !down) {
				return;
			}
			if ((c.value & KEYID_MASK) == KEYID_BASE) {
				state_ |= 1 << (c.value & 0xFF);
				return;
			}
			if (c.option != null && c.option.values_ != null && c.option.values_.Length >= 2) {
				form.SetTouchValue(c.value, ScrollValue(c, x, y));
				return;
			}
			int index = c.value & 0xFFFF;
			int before = form.GetTouchValue(c.value, index);
			form.SetTouchValue(c.value, index);
			if (before == index) {
				state_ |= Def.KEY_ENTER;
			}
		}

		private static int ScrollValue(TouchComponent c, int x, int y)
		{
			int count = c.option.values_[0], shown = c.option.values_[1];
			bool vertical = c.h >= c.w;
			int pos = vertical ? y - c.y : x - c.x, len = System.Math.Max(1, vertical ? c.h : c.w);
			int v = pos * count / len;
			return System.Math.Max(0, System.Math.Min(v, System.Math.Max(0, count - shown)));
		}

		/// <summary>Down at the start, one move with the whole delta, release at the finish, to the top form's OnTouchEvent; a scroll area then takes the end position.</summary>
		private void DeliverDrag(int x1, int y1, int x2, int y2)
		{
			TouchComponent c = FindArea(x1, y1);
			FormBase form = TopForm();
			if (c == null || form == null) {
				return;
			}
			bool down = form.OnTouchEvent(Event(c, TouchEvent.DOWN, x1, y1, 0, 0));
			bool move = form.OnTouchEvent(Event(c, TouchEvent.DRAG, x2, y2, x2 - x1, y2 - y1));
			bool end = form.OnTouchEvent(Event(c, TouchEvent.UP, x2, y2, 0, 0));
			if (down && move && end && c.option != null && c.option.values_ != null && c.option.values_.Length >= 2) {
				form.SetTouchValue(c.value, ScrollValue(c, x2, y2));
			}
		}

		/// <summary>Down, one pinch (the fingers' change of distance in TouchEvent.pinch) and release at x,y, to the top form's OnTouchEvent.</summary>
		private void DeliverPinch(int x, int y, int amount)
		{
			TouchComponent c = FindArea(x, y);
			FormBase form = TopForm();
			if (c == null || form == null) {
				return;
			}
			form.OnTouchEvent(Event(c, TouchEvent.DOWN, x, y, 0, 0));
			TouchEvent e = Event(c, TouchEvent.PINCH, x, y, 0, 0);
			e.pinch = amount;
			form.OnTouchEvent(e);
			form.OnTouchEvent(Event(c, TouchEvent.UP, x, y, 0, 0));
		}

		/// <summary>Touch-area values that stand for a key: KEYID_BASE | key code.</summary>
		public const int KEYID_BASE = 0x7FFF0000, KEYID_MASK = 0x7FFF0000;
	}
}
