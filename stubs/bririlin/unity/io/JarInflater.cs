// Stand-in for the port framework's JarInflater: a jar is a zip, read with
// System.IO.Compression. Null or unreadable data throws, as a broken jar would.
using System.IO;
using System.IO.Compression;

namespace bririlin.unity.io
{
	public class JarInflater
	{
		private ZipArchive zip_;

		public JarInflater(byte[] data)
		{
			if (data == null) throw new IOException("no jar data");
			zip_ = new ZipArchive(new MemoryStream(data), ZipArchiveMode.Read);
		}

		// The bytes of the named entry, or null when there is none.
		public byte[] GetData(string name)
		{
			ZipArchiveEntry e = zip_ == null ? null : zip_.GetEntry(name);
			if (e == null) return null;
			using (Stream s = e.Open())
			using (MemoryStream m = new MemoryStream())
			{
				s.CopyTo(m);
				return m.ToArray();
			}
		}

		public void Close()
		{
			if (zip_ != null) zip_.Dispose();
			zip_ = null;
		}
	}
}
