using bririlin.unity.ui;

namespace form {
	// 吹き出し: a box in color_ holding text (lines split at '\n'), its bottom centre at the point given to Draw
	public class Balloon {
		public int FontSize = 10;
		public int TextColor = Graphics.GetColorOfRGB(0, 0, 0);
		private string text_;
		private int color_;
		private int spaceL_ = 3, spaceT_ = 2, spaceR_ = 3, spaceB_ = 2;

		public Balloon(string text, int color) {
			text_ = text == null ? string.Empty : text;
			color_ = color;
		}

		// 余白の増減 (added to the default padding)
		public void SetSpace(int left, int top, int right, int bottom, object unused) {
			spaceL_ += left;
			spaceT_ += top;
			spaceR_ += right;
			spaceB_ += bottom;
		}

		public void Draw(Graphics g, float x, float y) {
			g.PushFont(FontSize);
			Font font = g.GetFont(null);
			string[] lines = text_.Split('\n');
			int lineH = font.GetHeight();
			float w = 0;
			foreach (string line in lines) {
				w = System.Math.Max(w, font.StringWidthF(line));
			}
			float boxW = w + spaceL_ + spaceR_;
			float boxH = lineH * lines.Length + spaceT_ + spaceB_;
			float left = x - boxW / 2;
			float top = y - boxH;
			int backColor = g.GetColor();
			g.SetColor(color_);
			g.FillRect(left, top, boxW, boxH);
			g.SetColor(TextColor);
			for (int i = 0; i < lines.Length; i++) {
				g.DrawString(lines[i], left + spaceL_, top + spaceT_ + lineH * i);
			}
			g.SetColor(backColor);
			g.PopFont();
		}
	}
}
