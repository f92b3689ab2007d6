// Stand-in for the port framework's FastMath (trigonometry on whole degrees).
namespace java.lang
{
	public static class FastMath
	{
		public static float Sin(int deg) { return (float)System.Math.Sin(deg * System.Math.PI / 180.0); }
	}
}
