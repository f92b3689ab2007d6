// Stand-in for the port framework's resource pack (bririlin.unity.ui.ResourceManager). The art
// packs ship as empty placeholders: any data (null or empty included) gives blank images and
// one-frame empty sprite sequences, SLOTS of each, so every index the game uses resolves.
namespace bririlin.unity.ui
{
	public class ResourceManager
	{
		public const int SLOTS = 2048;
		private static readonly Image blankImage_ = new Image(0, 0);

		public Image[] img = Blank<Image>(() => blankImage_);
		public Seb[] seb = Blank<Seb>(() => new Seb());

		public ResourceManager(object a, object b, object c, object d, object e, object f, object g) { }

		private static T[] Blank<T>(System.Func<T> make)
		{
			T[] a = new T[SLOTS];
			for (int i = 0; i < a.Length; i++) {
				a[i] = make();
			}
			return a;
		}

		public ResourceManager SetRecordNameBits(int bits) { return this; }
		public void Load(byte[] data, int mode) { }
		public void LoadStart(byte[] data, int mode) { }
		public void Dispose() { Dispose(false); }
		public void Dispose(bool keep) { }

		public void DrawSeb(Graphics g, float x, float y, int index) { DrawSeb(g, x, y, index, 0); }
		public void DrawSeb(Graphics g, float x, float y, int index, int frame) { seb[index].DrawFrame(g, (int)x, (int)y, img, frame); }
	}
}
