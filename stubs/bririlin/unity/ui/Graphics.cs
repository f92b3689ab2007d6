// Stand-in for the port framework's renderer (bririlin.unity.ui.Graphics): draws nothing, keeps
// the state callers read back (colour, font, origin, clip, render mode), measures text by
// character count and records every drawn string with its screen position (Graphics.Drawn).
using System.Collections.Generic;
using bririlin.unity.graphics;

namespace bririlin.unity.ui
{
	public class Graphics
	{
		/// <summary>A string drawn this frame: text and its top-left screen position.</summary>
		public struct DrawnString
		{
			public string Text;
			public int X, Y;
			public override string ToString() { return X + "," + Y + " " + Text; }
		}

		/// <summary>Anchors: horizontal 1 left, 2 centre, 4 right; vertical 16 top, 32 centre, 64 bottom.</summary>
		public const int PAINT_HCENTER = 2, PAINT_RIGHT = 4, PAINT_VCENTER = 32, PAINT_BOTTOM = 64;

		private static readonly List<DrawnString> drawn_ = new List<DrawnString>();

		private int color_;
		private Font font_ = new Font();
		private int originX_, originY_;
		private float clipX_, clipY_, clipW_, clipH_;
		private bool clipped_;
		private int renderOp_, renderSrc_;
		private readonly Stack<int[]> origins_ = new Stack<int[]>();
		private readonly Stack<Font> fonts_ = new Stack<Font>();
		private readonly Stack<float[]> clips_ = new Stack<float[]>();
		private readonly Dictionary<int, MeshManager> meshes_ = new Dictionary<int, MeshManager>();
		private int mesh_;

		public static IReadOnlyList<DrawnString> Drawn { get { return drawn_; } }
		public static void ClearDrawn() { drawn_.Clear(); }

		/// <summary>Back to origin 0,0, no clip, default font and render mode (before each form draw).</summary>
		public void ResetState()
		{
			originX_ = originY_ = 0;
			clipped_ = false;
			origins_.Clear();
			clips_.Clear();
			renderOp_ = renderSrc_ = 0;
		}

		// ---- colour ----
		public static int GetColorOfRGB(int r, int g, int b) { return GetColorOfRGB(r, g, b, 255); }
		public static int GetColorOfRGB(int r, int g, int b, int a) { return ((a & 0xFF) << 24) | ((r & 0xFF) << 16) | ((g & 0xFF) << 8) | (b & 0xFF); }
		public void SetColor(int color) { color_ = color; }
		public void SetColor(int r, int g, int b) { color_ = GetColorOfRGB(r, g, b); }
		public int GetColor() { return color_; }

		// ---- font ----
		public void SetFont(Font font) { if (font != null) { font_ = font; } }
		public Font GetFont(object unused) { return font_; }
		public void PushFont(int size) { fonts_.Push(font_); Font f = new Font(); f.SetSize(size, true); font_ = f; }
		public void PopFont() { if (fonts_.Count > 0) { font_ = fonts_.Pop(); } }

		// ---- origin ----
		public void SetOrigin(int x, int y) { originX_ = x; originY_ = y; }
		public int GetOriginX() { return originX_; }
		public int GetOriginY() { return originY_; }
		public void PushOrigin(int x, int y, bool relative)
		{
			origins_.Push(new int[] { originX_, originY_ });
			originX_ = relative ? originX_ + x : x;
			originY_ = relative ? originY_ + y : y;
		}
		public void PopOrigin() { if (origins_.Count > 0) { int[] o = origins_.Pop(); originX_ = o[0]; originY_ = o[1]; } }

		// ---- clip ----
		public void SetClip(float x, float y, float w, float h) { clipX_ = x + originX_; clipY_ = y + originY_; clipW_ = w; clipH_ = h; clipped_ = true; }
		public void ClipRect(int x, int y, int w, int h, bool push)
		{
			if (push) {
				clips_.Push(clipped_ ? new float[] { clipX_, clipY_, clipW_, clipH_ } : null);
			}
			float nx = x + originX_, ny = y + originY_, nr = nx + w, nb = ny + h;
			if (clipped_) {
				nx = System.Math.Max(nx, clipX_);
				ny = System.Math.Max(ny, clipY_);
				nr = System.Math.Min(nr, clipX_ + clipW_);
				nb = System.Math.Min(nb, clipY_ + clipH_);
			}
			clipX_ = nx; clipY_ = ny; clipW_ = System.Math.Max(0, nr - nx); clipH_ = System.Math.Max(0, nb - ny);
			clipped_ = true;
		}
		public void PopClip()
		{
			float[] c = clips_.Count > 0 ? clips_.Pop() : null;
			clipped_ = c != null;
			if (c != null) { clipX_ = c[0]; clipY_ = c[1]; clipW_ = c[2]; clipH_ = c[3]; }
		}
		public void ClearClip() { clipped_ = false; }

		// ---- render mode / GL / meshes ----
		public void SetRenderMode() { renderOp_ = renderSrc_ = 0; }
		public void SetRenderMode(int op, int src) { renderOp_ = op; renderSrc_ = src; }
		public void SetRenderMode(int op, int src, int dst) { renderOp_ = op; renderSrc_ = src; }
		public int GetRenderModeOperator() { return renderOp_; }
		public int GetRenderModeSrcRatio() { return renderSrc_; }
		public void BeginGLRender(bool clear) { }
		public void EndGLRender(bool flush) { }
		public void GLClear(bool color, bool depth, bool stencil, int clearColor) { }
		public void SetCurrentMeshManager(int id) { mesh_ = id; }
		public MeshManager GetMeshManager()
		{
			MeshManager m;
			if (!meshes_.TryGetValue(mesh_, out m)) {
				m = new MeshManager();
				meshes_[mesh_] = m;
			}
			return m;
		}
		public static void SetImageExpand(float expand) { }

		// ---- shapes and images (nothing is drawn) ----
		public void FillRect(float x, float y, float w, float h) { }
		public void DrawRect2(int x, int y, int w, int h) { }
		public void DrawRectPoint(int x1, int y1, int x2, int y2) { }
		public void DrawLine(float x1, float y1, float x2, float y2, float width) { }
		public void DrawImage(Image img, float x, float y, int sx, int sy, int sw, int sh) { }
		public void DrawScaledImage(Image img, float x, float y, float w, float h, int sx, int sy, int sw, int sh) { }

		// ---- text ----
		public static float[] GetAnchorPositionF(float x, float y, float w, int h, int anchor)
		{
			if ((anchor & PAINT_HCENTER) != 0) {
				x -= w / 2f;
			} else if ((anchor & PAINT_RIGHT) != 0) {
				x -= w;
			}
			if ((anchor & PAINT_VCENTER) != 0) {
				y -= h / 2f;
			} else if ((anchor & PAINT_BOTTOM) != 0) {
				y -= h;
			}
			return new float[] { x, y };
		}

		public void DrawString(string s, float x, float y) { DrawString(font_, s, x, y, 0); }
		public void DrawString(string s, float x, float y, int anchor) { DrawString(font_, s, x, y, anchor); }
		public void DrawString(Font font, string s, float x, float y) { DrawString(font, s, x, y, 0); }
		public void DrawString(Font font, string s, float x, float y, int anchor)
		{
			if (s == null) {
				return;
			}
			Font f = font ?? font_;
			float[] p = GetAnchorPositionF(x, y, f.StringWidthF(s), f.GetHeight(), anchor);
			DrawnString d = new DrawnString();
			d.Text = s;
			d.X = (int)p[0] + originX_;
			d.Y = (int)p[1] + originY_;
			drawn_.Add(d);
		}
		public void DrawString2(string s, float x, float y) { DrawString(font_, s, x, y, 0); }
		public void DrawString2(string s, float x, float y, int anchor) { DrawString(font_, s, x, y, anchor); }
		public void DrawString2(Font font, string s, float x, float y, int anchor) { DrawString(font, s, x, y, anchor); }
		public void DrawStringBold(string s, int x, int y, int edgeColor) { DrawString(font_, s, x, y, 0); }
		public void DrawStringBold(string s, int x, int y, int edgeColor, int anchor) { DrawString(font_, s, x, y, anchor); }
	}
}
