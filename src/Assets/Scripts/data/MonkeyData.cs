using System;
using System.IO;

namespace Assets.Scripts.data
{
	// 端末の外部フォルダへのセーブデータ控え（GameDefines.ISSaveOut のとき）
	public class MonkeyData
	{
		// Writes a copy of the packed save to "<save folder>/extern/save", the save folder being
		// the one of store 0 (env PARK_SAVE_DIR, default "saves"). A failed write is only logged.
		public static void SaveDataToAndroidExternDir(byte[] data) {
			try {
				string dir = Environment.GetEnvironmentVariable("PARK_SAVE_DIR");
				if (string.IsNullOrEmpty(dir)) {
					dir = "saves";
				}
				dir = Path.Combine(dir, "extern");
				Directory.CreateDirectory(dir);
				File.WriteAllBytes(Path.Combine(dir, "save"), data);
			} catch (Exception e) {
				bririlin.unity.util.Log.Print("extern save failed: " + e.Message);
			}
		}
	}
}
