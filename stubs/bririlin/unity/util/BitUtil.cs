// Stand-in for the port framework's BitUtil: bit tests and two shorts packed in one int.
namespace bririlin.unity.util
{
	public static class BitUtil
	{
		public static bool Check(int value, int bits) { return (value & bits) != 0; }

		// High 16 bits = a, low 16 bits = b.
		public static int Join(short a, short b) { return (a << 16) | (b & 0xFFFF); }

		public static short[] Split(int v) { return new short[] { (short)(v >> 16), (short)v }; }
	}
}
