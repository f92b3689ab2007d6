// Stand-in for the port framework's touch-area options (bririlin.unity.surface): margins and
// scroll-bar data of a touch area; kept for the Canvas to read. Every area takes drags.
namespace bririlin.unity.surface
{
	public class TouchOption
	{
		public int[] values_;
		public int marginL_, marginR_, marginT_, marginB_;

		public static TouchOption Create() { return new TouchOption(); }
		public static TouchOption Create(int flags) { return new TouchOption(); }
		public static TouchOption Create(int[] values) { TouchOption o = new TouchOption(); o.values_ = values; return o; }
		public static TouchOption Drag(int dx, int dy) { return new TouchOption(); }
		public TouchOption Margin(int left, int right, int top, int bottom) { marginL_ = left; marginR_ = right; marginT_ = top; marginB_ = bottom; return this; }
		public TouchOption Flag(int flags) { return this; }
	}
}
