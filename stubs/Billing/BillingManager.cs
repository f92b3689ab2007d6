// Stand-in for the store billing manager. Nothing is bought here: the net payment calls reach
// no server and change nothing.
namespace system.billing.ui
{
	public class BillingManager
	{
		public void NetFlashPayMedal() { }

		public void NetPayAD() { }
	}
}
