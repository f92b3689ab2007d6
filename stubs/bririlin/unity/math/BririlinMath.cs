// Stand-in for the port framework's BririlinMath: hit tests and whole-number square roots.
namespace bririlin.unity.math
{
	public static class BririlinMath
	{
		// True when (px, py) lies in the w x h rectangle at (x, y).
		public static bool CheckHitPointRect(int px, int py, int x, int y, int w, int h)
		{
			return px >= x && px < x + w && py >= y && py < y + h;
		}

		// The whole part of the square root (0 for negatives).
		public static long Sqrt(long v)
		{
			if (v <= 0) return 0;
			long r = (long)System.Math.Sqrt(v);
			while (r * r > v) r--;
			while ((r + 1) * (r + 1) <= v) r++;
			return r;
		}
	}
}
