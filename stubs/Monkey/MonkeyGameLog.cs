// Stand-in for the publisher's game-log SDK (prices sent by its server, pay-data state). No
// server answers here: the remove-ads price is a placeholder the SDK would hold (so its offer
// can be shown), the discount price is unknown ("0.00"), and nothing is pending.
namespace Assets.MonkeyScript
{
	public static class MonkeyGameLog
	{
		public static string OfflineGamePrice = "6.00";
		public static string OfflineDiscountPrice = "0.00";

		public static class PlayerPayDataValue
		{
			public static int state = 0;
		}
	}
}
