// Stand-in for the publisher SDK's starter, which sets up its global script object once.
namespace java.lang
{
	public static class Starter
	{
		public static bool created_;

		public static void CreateGlobalScript() { created_ = true; }
	}
}
