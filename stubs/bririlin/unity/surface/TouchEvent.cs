// Stand-in for the port framework's touch event and touch area (bririlin.unity.surface): what the
// Canvas hands to a form's OnTouchEvent.
namespace bririlin.unity.surface
{
	/// <summary>A touch area registered during one frame's draw.</summary>
	public class TouchComponent
	{
		public int id, value, x, y, w, h;
		public TouchOption option;

		public bool Contains(int px, int py)
		{
			TouchOption o = option;
			int l = x - (o == null ? 0 : o.marginL_), t = y - (o == null ? 0 : o.marginT_);
			int r = x + w + (o == null ? 0 : o.marginR_), b = y + h + (o == null ? 0 : o.marginB_);
			return px >= l && px < r && py >= t && py < b;
		}
	}

	public class TouchEvent
	{
		public const int DOWN = 0, UP = 1, DRAG_END = 3, TAP = 5, DRAG = 8, PINCH = 12;
		public TouchComponent component;
		public int type, x, y, pinch;
		public float dx, dy;
	}
}
