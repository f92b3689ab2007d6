// Stand-in for the port framework's Util helpers (rounding to the nearest whole number).
namespace java.lang
{
	public static class Util
	{
		public static int Around(float v) { return (int)System.Math.Round(v, System.MidpointRounding.AwayFromZero); }
	}
}
