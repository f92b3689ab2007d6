// Stand-in for the port framework's Property: the save container. It holds ints, longs, strings
// and byte blocks, starts from copies of the default tables given to the constructor, and packs
// to / loads from bytes (the name first, then each table with its count).
using java.io;

namespace bririlin.unity.util
{
	public class Property
	{
		public int[] ints;
		public long[] longs;
		public string[] strs;
		public byte[][] bins;
		private readonly string name_;

		public Property(string name, int[] ints, long[] longs, string[] strs, byte[][] bins)
		{
			name_ = name ?? string.Empty;
			this.ints = (int[])(ints ?? new int[0]).Clone();
			this.longs = (long[])(longs ?? new long[0]).Clone();
			this.strs = (string[])(strs ?? new string[0]).Clone();
			this.bins = new byte[bins == null ? 0 : bins.Length][];
			for (int i = 0; i < this.bins.Length; i++) this.bins[i] = bins[i] == null ? null : (byte[])bins[i].Clone();
		}

		public byte[] ToByteArray()
		{
			ByteArrayOutputStream o = new ByteArrayOutputStream();
			StreamUtil.WriteString(o, name_);
			StreamUtil.WriteInt(o, ints.Length);
			foreach (int v in ints) StreamUtil.WriteInt(o, v);
			StreamUtil.WriteInt(o, longs.Length);
			foreach (long v in longs) StreamUtil.WriteLong(o, v);
			StreamUtil.WriteInt(o, strs.Length);
			foreach (string v in strs)
			{
				StreamUtil.WriteBoolean(o, v != null);
				if (v != null) StreamUtil.WriteString(o, v);
			}
			StreamUtil.WriteInt(o, bins.Length);
			foreach (byte[] v in bins)
			{
				StreamUtil.WriteInt(o, v == null ? -1 : v.Length);
				if (v != null) o.Write(v, 0, v.Length);
			}
			return o.ToByteArray();
		}

		// Entries the data lacks keep their defaults; entries beyond the tables are skipped.
		// Data of another name, null or cut short throws.
		public void Load(byte[] data)
		{
			ByteArrayInputStream s = new ByteArrayInputStream(data);
			if (StreamUtil.ReadString(s) != name_) throw new System.IO.IOException("not a " + name_ + " record");
			int n = StreamUtil.ReadInt(s);
			for (int i = 0; i < n; i++) { int v = StreamUtil.ReadInt(s); if (i < ints.Length) ints[i] = v; }
			n = StreamUtil.ReadInt(s);
			for (int i = 0; i < n; i++) { long v = StreamUtil.ReadLong(s); if (i < longs.Length) longs[i] = v; }
			n = StreamUtil.ReadInt(s);
			for (int i = 0; i < n; i++)
			{
				string v = StreamUtil.ReadBoolean(s) ? StreamUtil.ReadString(s) : null;
				if (i < strs.Length) strs[i] = v;
			}
			n = StreamUtil.ReadInt(s);
			for (int i = 0; i < n; i++)
			{
				int len = StreamUtil.ReadInt(s);
				byte[] v = null;
				if (len >= 0)
				{
					v = new byte[len];
					for (int k = 0; k < len; k++)
					{
						int b = s.Read();
						if (b < 0) throw new System.IO.EndOfStreamException();
						v[k] = (byte)b;
					}
				}
				if (i < bins.Length) bins[i] = v;
			}
		}
	}
}
