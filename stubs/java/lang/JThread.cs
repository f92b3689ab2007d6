// Stand-in for the port framework's java.lang.Thread. Time is the frame clock of JSystem, so a
// sleep moves that clock on instead of holding up the host.
namespace java.lang
{
	public static class JThread
	{
		public static void Sleep(int ms) { if (ms > 0) JSystem.AdvanceFrame(ms); }

		public static void Yield() { System.Threading.Thread.Yield(); }
	}
}
