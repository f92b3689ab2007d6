// Stand-in for the port framework's Storage: files shipped with the game, read from
// <AppContext.BaseDirectory>/res/<name>; a missing file reads as null.
using System.IO;

namespace bririlin.unity.io
{
	public static class Storage
	{
		public static byte[] Read(int kind, bool external, string name)
		{
			string f = Path.Combine(System.AppContext.BaseDirectory, "res", name);
			return File.Exists(f) ? File.ReadAllBytes(f) : null;
		}
	}
}
