// Stand-in for the port framework's sprite sequence (bririlin.unity.ui.Seb) and its depth record
// (DepthInfo). Without art every sequence is one frame with no sprite layer.
namespace bririlin.unity.ui
{
	public class DepthInfo
	{
		public int depth, start, length;
	}

	public class Seb
	{
		public const int SPRITE_FIELDS = 8;
		private string name_ = string.Empty;
		private int frame_;

		public string GetName() { return name_; }
		public int GetMaxFrame() { return 1; }
		public int GetLayersNum() { return 0; }
		/// <summary>A blank sprite record (image index, source x/y, size, offset: all 0).</summary>
		public int[] GetSprite(int frame, int layer) { return new int[SPRITE_FIELDS]; }
		public int[][] GetSprites(int frame) { return new int[0][]; }
		public DepthInfo[] GetDepthInfo(int frame, int kind, int start) { return new DepthInfo[0]; }

		public void Frame() { frame_ = (frame_ + 1) % GetMaxFrame(); }
		public void Draw(Graphics g, float x, float y, Image[] imgs) { Draw(g, x, y, imgs, -1); }
		/// <summary>Draws the given frame (-1: the current one); there is nothing to draw.</summary>
		public void Draw(Graphics g, float x, float y, Image[] imgs, int frame) { DrawFrame(g, (int)x, (int)y, imgs, frame < 0 ? frame_ : frame); }
		public void DrawFrame(Graphics g, int x, int y, Image[] imgs, int frame) { }
		public void DrawFrame(Graphics g, int x, int y, Image[] imgs, int frame, int depth) { }
	}
}
