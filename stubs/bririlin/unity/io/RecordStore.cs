// Stand-in for the port framework's RecordStore. Store 0 holds the saves: record N is the file
// <PARK_SAVE_DIR or ./saves>/N, kept between runs. Store 1 holds the game's shipped records:
// <AppContext.BaseDirectory>/res/store1/N, read only. A missing record reads as null.
using System.IO;

namespace bririlin.unity.io
{
	public class RecordStore
	{
		private readonly int store_;

		private RecordStore(int store) { store_ = store; }

		private static string Dir(int store)
		{
			if (store == 0)
			{
				string d = System.Environment.GetEnvironmentVariable("PARK_SAVE_DIR");
				return string.IsNullOrEmpty(d) ? Path.Combine(Directory.GetCurrentDirectory(), "saves") : d;
			}
			if (store == 1) return Path.Combine(System.AppContext.BaseDirectory, "res", "store1");
			throw new IOException("no record store " + store);
		}

		public static RecordStore OpenRecordStore(int store)
		{
			Dir(store);
			return new RecordStore(store);
		}

		public static byte[] ReadRecord(int store, int record)
		{
			string f = Path.Combine(Dir(store), record.ToString());
			return File.Exists(f) ? File.ReadAllBytes(f) : null;
		}

		public static void WriteRecord(int store, int record, byte[] data)
		{
			if (store != 0) throw new IOException("record store " + store + " is read only");
			string d = Dir(store);
			Directory.CreateDirectory(d);
			File.WriteAllBytes(Path.Combine(d, record.ToString()), data ?? new byte[0]);
		}

		public byte[] ReadRecord(int record) { return ReadRecord(store_, record); }

		public void WriteRecord(int record, byte[] data) { WriteRecord(store_, record, data); }

		public void CloseRecordStore() { }
	}

	// Told when writing a record fails; true when it freed room and the write may go on.
	public interface RecordStoreListener
	{
		bool OnWriteRecordError(java.io.DataOutputStream dos, System.Exception err);
	}

	// Thrown when the framework refuses to start the application; DisplayMessage says why.
	public class NotPermitException : System.Exception
	{
		public string DisplayMessage;

		public NotPermitException(string message) : base(message) { DisplayMessage = message; }
	}
}
