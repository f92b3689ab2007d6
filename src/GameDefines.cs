// 発売元ごとの設定 (the publisher's settings read by the forms and Main)
public class GameDefines {
	// 課金まわり: the buy-full-game gate stays on
	public static bool useMScript = true;
	public static bool PAYFORPLAYGAME = true;
	public static bool sdkHasTellUseMScript = false;
	public static bool USERLOGINISFINISH = false;
	public static bool loginFinish = false;
	public static bool PaySuccess_removeAD = false;
	public static bool SENDPACKAGAIN = false;
	public static string GoodsId = "";
	// 0 = no purchase flow; 1..5 = steps of the remove-ads purchase
	public static int ISGONEXT = 0;
	// 0 = no answer yet, 2 = purchase failed
	public static int IsBuy = 0;

	// 広告
	public static bool ADMOB_ENABLE = true;
	public static bool ADMOBGOOLE_ENABLE = false;
	public static bool ADMOB_NEED_CLOSE_LIMIT = false;

	public static string GAME_ID = "";
	public static string URL_SITE = "";
	public static bool B_NeedCallSDKQuit = false;
	public static bool ISForShenHe = false;
	public static bool ISSaveOut = false;
	public static bool NoLanguageFrom = false;
	public static bool canclickbutton = false;
	// orientation saved before a forced switch to 0
	public static int nowScreen = 0;
}
