// Stand-in for the payment SDK's receiver (answers of the pay server). Orders never finish and
// nothing is paid; only a test's own SetPaid(true) makes orders finish as paid.
namespace bririlin.unity.ui
{
	public class CYReceiver
	{
		public static bool PayFailed = false;
		public static bool RealTimeError = false;
		private static bool paid_ = false;

		public static void SetPaid(bool paid) { paid_ = paid; }

		public bool IfGetOrderFinish(string goodsId, out string orderId)
		{
			orderId = paid_ ? "order-" + goodsId : null;
			return paid_;
		}

		public bool IfPayOrderFinish(string orderId) { return paid_ && orderId != null; }
	}
}
