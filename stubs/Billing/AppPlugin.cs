// Stand-in for the Android billing/app plugin bridge. It talks to no store.
namespace java.lang
{
	public static class AppPlugin
	{
		public static void Init(string language, bool print, string publicKey) { }

		public static void Finish() { }
	}
}
