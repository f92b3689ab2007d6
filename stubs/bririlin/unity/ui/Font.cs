// Stand-in for the port framework's font (bririlin.unity.ui.Font): a size; text is measured by
// character count (half width for one-byte characters, full width otherwise).
namespace bririlin.unity.ui
{
	public class Font
	{
		private int size_ = 12;

		public void SetSize(int size, bool pixel) { size_ = size; }
		public int GetHeight() { return size_; }

		public float StringWidthF(string s)
		{
			if (s == null) {
				return 0f;
			}
			float w = 0f;
			foreach (char c in s) {
				w += c < 0x100 ? size_ / 2f : size_;
			}
			return w;
		}

		public int StringWidth(string s) { return (int)StringWidthF(s); }
	}
}
