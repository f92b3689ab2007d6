/*
 * Formats integers for debug output.
 */
namespace form
{
	public partial class DebugForm : MyFormBase
	{
		// 右寄せで桁数をそろえる
		private static string Format(int value, int width) {
			// Format(42, 5) gives "   42". Longer numbers are not cut.
			return value.ToString().PadLeft(width);
		}
	}
}
