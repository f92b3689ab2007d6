// Stand-in for the port framework's Log: prints to standard error while Config.PRINT is on.
namespace bririlin.unity.util
{
	public static class Log
	{
		private static void Out(string s)
		{
			if (bririlin.common.cfg.Config.PRINT) System.Console.Error.WriteLine(s);
		}

		public static void Info(object o) { Out(o == null ? "null" : o.ToString()); }
		public static void Info(string s, object o) { Out(s + (o == null ? string.Empty : " " + o)); }
		public static void Print(object o) { Out(o == null ? "null" : o.ToString()); }
		public static void Println(string s) { Out(s); }
	}
}
