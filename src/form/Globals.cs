using bririlin.unity.ui;

namespace form {
	// ゲーム全体で共有するもの (reached through Singleton<Globals>.Instance)
	public class Globals {
		// 課金サーバーからの受信
		public CYReceiver MCYReceiver = new CYReceiver();
	}
}
