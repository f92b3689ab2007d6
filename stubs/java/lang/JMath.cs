// Stand-in for the port framework's java.lang.Math.
namespace java.lang
{
	public static class JMath
	{
		public static float Abs(float v) { return System.Math.Abs(v); }
		public static double ToDegrees(double rad) { return rad * 180.0 / System.Math.PI; }
	}
}
