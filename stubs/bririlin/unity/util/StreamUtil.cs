// Stand-in for the port framework's StreamUtil: Java DataInput/DataOutput style reads and writes
// on the java.io streams, big-endian as Java's. Reading past the end throws.
using java.io;

namespace bririlin.unity.util
{
	public static class StreamUtil
	{
		private static int Next(InputStream s)
		{
			int b = s.Read();
			if (b < 0) throw new System.IO.EndOfStreamException();
			return b;
		}

		private static long ReadBits(InputStream s, int bytes)
		{
			long v = 0;
			for (int i = 0; i < bytes; i++) v = (v << 8) | (long)Next(s);
			return v;
		}

		private static void WriteBits(OutputStream s, long v, int bytes)
		{
			for (int i = bytes - 1; i >= 0; i--) s.Write((int)(v >> (i * 8)) & 0xFF);
		}

		public static bool ReadBoolean(InputStream s) { return Next(s) != 0; }
		public static int ReadByte(InputStream s) { return (sbyte)Next(s); }
		public static int ReadShort(InputStream s) { return (short)ReadBits(s, 2); }
		public static int ReadInt(InputStream s) { return (int)ReadBits(s, 4); }
		public static long ReadLong(InputStream s) { return ReadBits(s, 8); }
		public static float ReadFloat(InputStream s) { return System.BitConverter.Int32BitsToSingle(ReadInt(s)); }
		public static double ReadDouble(InputStream s) { return System.BitConverter.Int64BitsToDouble(ReadLong(s)); }

		// A 2-byte length, then that many bytes of UTF-8 text.
		public static string ReadString(InputStream s)
		{
			int len = (int)ReadBits(s, 2);
			byte[] b = new byte[len];
			for (int i = 0; i < len; i++) b[i] = (byte)Next(s);
			return System.Text.Encoding.UTF8.GetString(b);
		}

		public static void WriteBoolean(OutputStream s, bool v) { s.Write(v ? 1 : 0); }
		public static void WriteByte(OutputStream s, int v) { s.Write(v & 0xFF); }
		public static void WriteShort(OutputStream s, int v) { WriteBits(s, v, 2); }
		public static void WriteInt(OutputStream s, int v) { WriteBits(s, v, 4); }
		public static void WriteLong(OutputStream s, long v) { WriteBits(s, v, 8); }
		public static void WriteFloat(OutputStream s, float v) { WriteInt(s, System.BitConverter.SingleToInt32Bits(v)); }
		public static void WriteDouble(OutputStream s, double v) { WriteLong(s, System.BitConverter.DoubleToInt64Bits(v)); }

		public static void WriteString(OutputStream s, string v)
		{
			// Null is written as empty text, where Java's writeUTF throws; the text is standard
			// UTF-8, while Java writes U+0000 as two bytes and each character beyond U+FFFF as two
			// three-byte surrogates.
			byte[] b = System.Text.Encoding.UTF8.GetBytes(v ?? string.Empty);
			if (b.Length > 0xFFFF) throw new System.IO.IOException("string too long");
			WriteBits(s, b.Length, 2);
			s.Write(b, 0, b.Length);
		}
	}
}
