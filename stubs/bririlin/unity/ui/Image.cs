// Stand-in for the port framework's image (bririlin.unity.ui.Image): a blank image of a size.
namespace bririlin.unity.ui
{
	public class Image
	{
		public enum Format { ARGB32 }
		public enum Filter { Point }

		private readonly int width_, height_;

		public Image(int width, int height) { width_ = width; height_ = height; }

		public int GetWidth() { return width_; }
		public int GetHeight() { return height_; }
	}
}
