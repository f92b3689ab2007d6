// Stand-in for the port framework's java.lang.Long (parsing).
namespace java.lang
{
	public class JLong
	{
		public static long ParseLong(string s)
		{
			if (s == null) throw new System.FormatException("null");
			return long.Parse(s, System.Globalization.NumberStyles.AllowLeadingSign, System.Globalization.CultureInfo.InvariantCulture);
		}
	}
}
