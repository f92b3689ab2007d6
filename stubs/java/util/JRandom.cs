// Stand-in for the port framework's java.util.Random: Java's seedable 48-bit linear congruential
// generator, so a seed gives Java's sequence.
namespace java.util
{
	public class JRandom
	{
		private long seed_;
		private static long uniq_ = 8682522807148012L;

		public JRandom() : this((uniq_ *= 1181783497276652981L) ^ System.DateTime.Now.Ticks) { }

		public JRandom(long seed) { SetSeed(seed); }

		public void SetSeed(long seed) { seed_ = (seed ^ 0x5DEECE66DL) & ((1L << 48) - 1); }

		protected int Next(int bits)
		{
			seed_ = (seed_ * 0x5DEECE66DL + 0xBL) & ((1L << 48) - 1);
			return (int)((ulong)seed_ >> (48 - bits));
		}

		public int NextInt() { return Next(32); }

		public int NextInt(int bound)
		{
			if (bound <= 0) throw new System.ArgumentException("bound must be positive");
			if ((bound & -bound) == bound) return (int)((bound * (long)Next(31)) >> 31);
			int bits, val;
			do
			{
				bits = Next(31);
				val = bits % bound;
			} while (bits - val + (bound - 1) < 0);
			return val;
		}
	}

	public class Random : JRandom
	{
		/// <summary>
		/// Only the unseeded constructor is here, unlike Java's Random, which also has Random(long
		/// seed).
		/// </summary>
		public Random() { }
	}
}
