// Stand-in for the port framework's build settings. DEBUG (the debug menu) is off, with no run-time
// switch: a debug build sets it true here. The log (PRINT) is on only when PARK_PRINT is 1; the others
// are plain defaults.
namespace bririlin.common.cfg
{
	public static class Config
	{
		public static bool DEBUG = false;
		public static bool DEBUG_FAST = false;
		public static bool DEBUG_SLOW = false;
		public static bool FPS_UNLIMITED = false;
		public static bool PRINT = System.Environment.GetEnvironmentVariable("PARK_PRINT") == "1";
		public static bool TRIAL_VERSION = false;
		public static bool REGIST_ENABLE = false;
		public static bool ADMOB_ENABLE = false;
		public static string URL_REGIST = string.Empty;
		public static string BASE64_PUBLIC_KEY = string.Empty;
	}
}
