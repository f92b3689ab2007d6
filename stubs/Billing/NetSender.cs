// Stand-in for the payment SDK's sender to the game server. The server is unreachable: an
// order request fails at once (the receiver reports PayFailed) and a paid-state query gets no
// answer.
namespace bririlin.unity.ui
{
	public class NetSender
	{
		public static readonly NetSender Instance = new NetSender();

		public void RequestPayAddOrder(string goodsId, string payChannelId, string channelId)
		{
			CYReceiver.PayFailed = true;
		}

		public void SendGetPayIsBuy() { }
	}
}
