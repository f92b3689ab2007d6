// Stand-in for the Android billing/app plugin bridge. It keeps what it was started with and
// talks to no store.
namespace java.lang
{
	public static class AppPlugin
	{
		public static bool started_;

		public static void Init(string language, bool print, string publicKey) { started_ = true; }

		public static void Finish() { started_ = false; }
	}
}
