// Stand-in for the port framework's text box (bririlin.unity.ui.TextLayout): wraps text to its
// width by character count and reveals it at a speed (characters per 1000 per frame) unless
// flushed; Draw records the visible lines as drawn strings.
using System.Collections.Generic;

namespace bririlin.unity.ui
{
	public class TextLayout
	{
		private string text_ = string.Empty;
		private float width_ = 240f;
		private int lineSpace_, color_, anchor_, speed_ = 1000, shown1000_;
		private readonly Font font_ = new Font();

		public TextLayout() { }
		public TextLayout(bool vertical, bool wrap) { }

		public void SetText(string text) { text_ = text ?? string.Empty; shown1000_ = 0; }
		public void SetSize(float w, float h) { width_ = w; }
		public void SetLineSpace(int space) { lineSpace_ = space; }
		public void SetSpeed(int speed) { speed_ = speed; }
		public void SetColor(int color) { color_ = color; }
		public void SetFontSize(int size) { font_.SetSize(size, true); }
		public void SetTextCheckSize(int size) { }
		public void SetAnchor(int anchor) { anchor_ = anchor; }
		public void Flush() { shown1000_ = text_.Length * 1000; }
		public bool IsEnd() { return shown1000_ >= text_.Length * 1000; }

		public List<string> GetLines()
		{
			List<string> lines = new List<string>();
			foreach (string para in text_.Replace("<br>", "\n").Split('\n')) {
				string line = string.Empty;
				foreach (char c in para) {
					if (line.Length > 0 && font_.StringWidthF(line + c) > width_) {
						lines.Add(line);
						line = string.Empty;
					}
					line += c;
				}
				lines.Add(line);
			}
			return lines;
		}

		public int GetHeight() { return GetLines().Count * (font_.GetHeight() + lineSpace_); }

		public void Draw(Graphics g, int x, int y)
		{
			if (!IsEnd()) {
				shown1000_ = System.Math.Min(text_.Length * 1000, shown1000_ + System.Math.Max(1000, speed_));
			}
			int left = shown1000_ / 1000, lineY = y;
			int saved = g.GetColor();
			g.SetColor(color_);
			foreach (string line in GetLines()) {
				if (left <= 0) {
					break;
				}
				string part = line.Length <= left ? line : line.Substring(0, left);
				left -= line.Length;
				g.DrawString(font_, part, x, lineY, anchor_);
				lineY += font_.GetHeight() + lineSpace_;
			}
			g.SetColor(saved);
		}
	}
}
