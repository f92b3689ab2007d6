// Stand-in for the port framework's offscreen target (bririlin.unity.graphics.Offscreen): reading
// Image renders it through the game's delegates (the static pass while still empty, then the
// main pass) into a plain Graphics, and gives a blank image of the layout's size.
using bririlin.unity.ui;

namespace bririlin.unity.graphics
{
	public class Offscreen
	{
		public delegate bool RenderMethod(Graphics g, Offscreen offscreen);
		public delegate bool MultiRenderMethod(Graphics g, Offscreen offscreen, int id);
		public delegate void GetLayoutMethod(out int width, out int height, out Image.Format format, out Image.Filter filter);

		private RenderMethod render_, staticRender_;
		private GetLayoutMethod layout_;
		private Graphics g_;
		private Image image_;
		public bool IsEmpty = true;

		public static Offscreen CreateOffscreen(RenderMethod render, RenderMethod staticRender, GetLayoutMethod layout, int flags)
		{
			Offscreen o = new Offscreen();
			o.render_ = render;
			o.staticRender_ = staticRender;
			o.layout_ = layout;
			return o;
		}

		public static void SetLowDepthScaling(float scaling) { }

		public Image Image
		{
			get
			{
				int w = 0, h = 0;
				Image.Format format;
				Image.Filter filter;
				if (layout_ != null) {
					layout_(out w, out h, out format, out filter);
				}
				if (image_ == null || image_.GetWidth() != w || image_.GetHeight() != h) {
					image_ = new Image(w, h);
					g_ = new Graphics();
					IsEmpty = true;
				}
				g_.ResetState();
				if (IsEmpty && staticRender_ != null) {
					staticRender_(g_, this);
				}
				if (render_ != null) {
					render_(g_, this);
				}
				IsEmpty = false;
				return image_;
			}
		}

		public void SetStaticsTransform(int dx, int dy, int dz, float sx, float sy) { }

		public void RenderMultiStatics(int id, MultiRenderMethod method)
		{
			if (method != null && g_ != null) {
				method(g_, this, id);
			}
		}

		public void Dispose()
		{
			image_ = null;
			g_ = null;
			IsEmpty = true;
		}
	}
}
