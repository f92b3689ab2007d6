// Stand-in for the publisher's platform SDK (login, channels, full-game purchase state). A login
// completes at once; the game is not bought (IsBuyGameNextPlayer stays false unless a test sets
// it).
namespace bririlin.unity.ui
{
	public static class ThirdPartyPlatform
	{
		public static string ChannelId = string.Empty;
		public static string PayChannelID = string.Empty;
		public static bool IsBuyGameDaZhe = false;
		public static bool IsBuyGameNextPlayer = false;
		public static int iBuyGameNextPlayer = 0;
		public static bool useSDKLogin = false;

		public static void AtlanticLogin() { LoginDone(); }

		// The SDK answers a finished login through the game's GameDefines flags, found by name as
		// its message to the game would be.
		internal static void LoginDone()
		{
			foreach (System.Reflection.Assembly a in System.AppDomain.CurrentDomain.GetAssemblies())
			{
				System.Type t = a.GetType("GameDefines");
				if (t == null) continue;
				foreach (string f in new string[] { "loginFinish", "USERLOGINISFINISH" })
				{
					System.Reflection.FieldInfo fi = t.GetField(f);
					if (fi != null && fi.FieldType == typeof(bool)) fi.SetValue(null, true);
				}
			}
		}
	}
}
