// Stand-in for the analytics tracker: records nothing and sends nothing.
namespace java.lang
{
	public static class AnalyticsTracker
	{
		public static void DispatchPageView() { }
	}
}
