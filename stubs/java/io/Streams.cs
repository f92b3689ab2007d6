// Stand-in for the port framework's java.io byte streams (InputStream, OutputStream and the
// byte-array and data streams built on them).
namespace java.io
{
	public abstract class InputStream
	{
		// One byte 0..255, or -1 at the end.
		public abstract int Read();

		public virtual void Close() { }
	}

	public abstract class OutputStream
	{
		public abstract void Write(int b);

		public virtual void Write(byte[] b, int off, int len)
		{
			for (int i = 0; i < len; i++) Write(b[off + i]);
		}

		public virtual void Flush() { }

		public virtual void Close() { }
	}

	public class ByteArrayInputStream : InputStream
	{
		private readonly byte[] buf_;
		private int pos_;

		public ByteArrayInputStream(byte[] buf)
		{
			if (buf == null) throw new System.NullReferenceException();
			buf_ = buf;
		}

		public override int Read() { return pos_ < buf_.Length ? buf_[pos_++] : -1; }
	}

	public class ByteArrayOutputStream : OutputStream
	{
		private readonly System.IO.MemoryStream buf_ = new System.IO.MemoryStream();

		public override void Write(int b) { buf_.WriteByte((byte)b); }

		public override void Write(byte[] b, int off, int len) { buf_.Write(b, off, len); }

		public byte[] ToByteArray() { return buf_.ToArray(); }
	}

	/// <summary>
	/// Close is the base one, which does nothing, so it neither flushes nor closes the wrapped
	/// stream, unlike Java's DataOutputStream.
	/// </summary>
	public class DataOutputStream : OutputStream
	{
		private readonly OutputStream out_;

		public DataOutputStream(OutputStream o) { out_ = o; }

		public override void Write(int b) { out_.Write(b); }

		public override void Flush() { out_.Flush(); }
	}
}
