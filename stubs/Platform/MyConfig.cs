// Stand-in for the publisher SDK's settings (product id, ad switch).
namespace java.lang
{
	public static class MyConfig
	{
		public static string PID = string.Empty;
		public static bool ADMOB_ENABLE = false;
	}
}
