// Stand-in for the port framework's java.lang.String helpers (construction from bytes, valueOf).
namespace java.lang
{
	public static class JString
	{
		// new String(bytes): the bytes are UTF-8 text.
		public static string New(byte[] b)
		{
			if (b == null) throw new System.NullReferenceException();
			return System.Text.Encoding.UTF8.GetString(b);
		}

		public static string ValueOf(int v) { return v.ToString(System.Globalization.CultureInfo.InvariantCulture); }
		public static string ValueOf(long v) { return v.ToString(System.Globalization.CultureInfo.InvariantCulture); }
	}
}
