// Stand-in for the publisher SDK's starter, which sets up its global script object once: there is
// no SDK here, so there is nothing to set up.
namespace java.lang
{
	public static class Starter
	{
		public static void CreateGlobalScript() { }
	}
}
