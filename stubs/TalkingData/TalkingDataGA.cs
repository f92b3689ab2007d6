// Stand-in for the analytics/login SDK bridge. Analytics records nothing, ads never show, and a
// login completes at once.
namespace bririlin.unity.ui
{
	public static class TalkingDataGA
	{
		public static void Login() { ThirdPartyPlatform.LoginDone(); }

		public static void AndroidADClose() { }

		public static void DoSDKCallQuit() { }

		public static void IsTapTapInstalled() { }
	}
}
