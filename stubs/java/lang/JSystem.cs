// Stand-in for the port framework's java.lang.System: a frame clock and arraycopy.
namespace java.lang
{
	public static class JSystem
	{
		// Starts at the real time; the framework's frame step moves it on by one frame's length.
		private static long now_ = System.DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();

		public static long CurrentTimeMillis() { return now_; }

		public static void AdvanceFrame(long ms) { now_ += ms; }

		public static void Arraycopy(System.Array src, int srcPos, System.Array dst, int dstPos, int length)
		{
			System.Array.Copy(src, srcPos, dst, dstPos, length);
		}
	}
}
