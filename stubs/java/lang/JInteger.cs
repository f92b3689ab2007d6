// Stand-in for the port framework's java.lang.Integer (boxed int and parsing).
namespace java.lang
{
	public class JInteger
	{
		private readonly int value_;

		public JInteger(int value) { value_ = value; }

		public int IntValue() { return value_; }

		// As Java's Integer.parseInt: optional sign, decimal digits only, overflow is an error.
		public static int ParseInt(string s)
		{
			if (s == null) throw new System.FormatException("null");
			return int.Parse(s, System.Globalization.NumberStyles.AllowLeadingSign, System.Globalization.CultureInfo.InvariantCulture);
		}

		public override string ToString() { return value_.ToString(); }
	}
}
