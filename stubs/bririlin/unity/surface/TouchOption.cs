// Stand-in for the port framework's touch-area options (bririlin.unity.surface): flags, margins,
// drag steps and scroll-bar data of a touch area; kept for the Canvas to read.
namespace bririlin.unity.surface
{
	public class TouchOption
	{
		public int flags_;
		public int[] values_;
		public int dragX_, dragY_;
		public int marginL_, marginR_, marginT_, marginB_;

		public static TouchOption Create() { return new TouchOption(); }
		public static TouchOption Create(int flags) { TouchOption o = new TouchOption(); o.flags_ = flags; return o; }
		public static TouchOption Create(int[] values) { TouchOption o = new TouchOption(); o.values_ = values; return o; }
		public static TouchOption Drag(int dx, int dy) { TouchOption o = new TouchOption(); o.dragX_ = dx; o.dragY_ = dy; return o; }
		public TouchOption Margin(int left, int right, int top, int bottom) { marginL_ = left; marginR_ = right; marginT_ = top; marginB_ = bottom; return this; }
		public TouchOption Flag(int flags) { flags_ |= flags; return this; }
		public bool IsDrag() { return dragX_ != 0 || dragY_ != 0; }
	}
}
