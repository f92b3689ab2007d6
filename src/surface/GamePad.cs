namespace surface {
	// 画面上のパッド: this port has none (mode 0, hidden)
	public class GamePad {
		private static GamePad instance_ = null;
		public static GamePad GetInstance() {
			if (instance_ == null) {
				instance_ = new GamePad();
			}
			return instance_;
		}

		public bool hide_ = true;
		/// <summary>
		/// mode_ and scaleRatio_ have no setter, so GetMode always gives 0 and GetScaleRatio 1.
		/// </summary>
		private int mode_ = 0;
		private float scaleRatio_ = 1f;

		public int GetMode() {
			return mode_;
		}

		public float GetScaleRatio() {
			return scaleRatio_;
		}
	}
}
