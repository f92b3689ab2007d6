// Stand-in for the port framework's texture atlas (bririlin.unity.ui.ImageAtlas) and its manager
// (ImageAtlasManager): nothing is packed, so the manager holds no atlas.
using System.Collections.Generic;

namespace bririlin.unity.ui
{
	public class ImageAtlas
	{
		private readonly Image image_;
		private int count_;

		public ImageAtlas(int width, int height) { image_ = new Image(width, height); }

		public Image GetImage() { return image_; }

		public void GetAtlasInfo(out int pixel, out int pixelUsage, out int count, out int max, out int usage)
		{
			pixel = image_.GetWidth() * image_.GetHeight();
			pixelUsage = 0;
			count = count_;
			max = 0;
			usage = 0;
		}
	}

	public class ImageAtlasManager
	{
		private static ImageAtlasManager instance_;
		private readonly List<ImageAtlas> atlases_ = new List<ImageAtlas>();

		public static ImageAtlasManager GetInstance() { return instance_ ?? (instance_ = new ImageAtlasManager()); }

		public int GetAtlasCount() { return atlases_.Count; }
		public ImageAtlas GetAtlas(int index) { return atlases_[index]; }
	}
}
