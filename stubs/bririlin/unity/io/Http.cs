// Stand-in for the port framework's Http client. There is no network here: every connection
// fails as unreachable, and the error text says so.
namespace bririlin.unity.io
{
	public static class Http
	{
		private static string error_;

		public static byte[] Connect(string url, byte[] post, bool get)
		{
			error_ = "サーバーに接続できません";
			throw new System.IO.IOException(error_);
		}

		public static string GetErrorText() { return error_; }
	}
}
