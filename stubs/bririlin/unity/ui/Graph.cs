// Stand-in for the port framework's graph helpers (bririlin.unity.ui.Graph): easing between two
// values over a number of frames; a positive strength eases out, a negative one eases in.
namespace bririlin.unity.ui
{
	public static class Graph
	{
		public static int Easing(int from, int to, int frames, int frame, int strength)
		{
			double t = frames <= 0 ? 1.0 : System.Math.Clamp((double)frame / frames, 0.0, 1.0);
			double p = 1.0 + System.Math.Abs(strength) / 100.0;
			double e = strength >= 0 ? 1.0 - System.Math.Pow(1.0 - t, p) : System.Math.Pow(t, p);
			return from + (int)System.Math.Round((to - from) * e);
		}
	}
}
