// Stand-in for the port framework's SecureLong: a long kept in its own box (the money counters).
namespace bririlin.unity.util
{
	public class SecureLong
	{
		private readonly long value_;

		public SecureLong(long value) { value_ = value; }

		public long Get() { return value_; }

		public static implicit operator long(SecureLong s) { return s.value_; }

		public static implicit operator SecureLong(long v) { return new SecureLong(v); }

		public override string ToString() { return value_.ToString(); }
	}
}
