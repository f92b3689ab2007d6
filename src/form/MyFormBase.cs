using bririlin.unity.form;
using bririlin.unity.surface;
using bririlin.unity.ui;
using bririlin.unity.util;
using main;
using surface;

namespace form {
	// ゲームのフォーム共通の基底 (TitleForm, GameForm, SubForm, DebugForm, ConnectForm)
	public class MyFormBase : FormBase {

		public MyFormBase(int id) : base(id) {
		}

		// 共通で使うもの (fetched on first use: AppData may still be under construction when forms are made)
		private AppData apdat__;
		private Canvas canvas__;
		private GameView view__;
		private FormManager formMan__;
		private IApplication app__;
		public AppData apdat_ {
			get { return apdat__ ?? (apdat__ = AppData.GetInstance()); }
			set { apdat__ = value; }
		}
		public Canvas canvas_ {
			get { return canvas__ ?? (canvas__ = Canvas.GetInstance()); }
			set { canvas__ = value; }
		}
		public GameView view_ {
			get { return view__ ?? (view__ = GameView.GetInstance()); }
			set { view__ = value; }
		}
		public FormManager formMan_ {
			get { return formMan__ ?? (formMan__ = FormManager.GetInstance()); }
			set { formMan__ = value; }
		}
		public IApplication app_ {
			get { return app__ ?? (app__ = IApplication.GetCurrentApp()); }
			set { app__ = value; }
		}

		// 選択中の項目
		public int select_;
		// ドラッグの前回位置
		public int oldEx;
		public bool notDragNow_;
		// このフォームが出したダイアログ
		public SubForm dialog_;

		// このフォームのソフトラベル (re-applied when the form comes back on top)
		private string softL_;
		private string softR_;

		public override bool Resume() {
			base.Resume();
			if (softL_ != null) {
				canvas_.SetSoftLabel(softL_, softR_);
				canvas_.UpdateSoftLabel();
			}
			return true;
		}

		// 最前面のフォームか
		public bool Active() {
			return formMan_.GetTopForm() == this;
		}

		public void SetSoftLabel(string left, string right, string leftIcon, string rightIcon) {
			softL_ = left == null ? "" : left;
			softR_ = right == null ? "" : right;
			canvas_.SetSoftLabel(softL_, softR_);
			canvas_.UpdateSoftLabel();
		}

		// ラベル番号 (AppData.softLabels_ の添字、負はなし)
		public void SetSoftLabel(int left, int right) {
			SetSoftLabel(left < 0 ? "" : AppData.softLabels_[left], right < 0 ? "" : AppData.softLabels_[right], null, null);
		}

		// メッセージだけのダイアログを出す
		public bool Push(string text) {
			return Push(SubForm.MakeDialog(text));
		}

		// ドラッグでカメラを動かす (GameForm)
		public virtual void OnTouchCamera(int type, int v, TouchEvent e) {
		}

		// 翻訳
		public static string LT(string text) {
			return Language.LT(text, string.Empty);
		}

		// 翻訳して <0>,<1>... を args (tab-separated) で置き換える
		public static string LT(string text, object args) {
			return Language.LT(text, args == null ? string.Empty : args.ToString());
		}

		// テキスト表の id 番
		public static string LT(int id) {
			return Language.LT(id);
		}

		// 言語ごとのフォント: "size[,...]" (an empty size keeps the default)
		public static Font LF(string spec) {
			Font f = new Font();
			string[] parts = spec.Split(',');
			int size;
			if (int.TryParse(parts[0], out size)) {
				f.SetSize(size, true);
			}
			return f;
		}

		// 日本語表示か
		public static bool Jp() {
			string code = Language.GetLanguageCode();
			return code != null && code.StartsWith("ja");
		}

		// 以下は派生フォームの同名メソッドへ (reached as base.X() from GameForm / SubForm)
		public void DrawAllFukidashi(Graphics g) {
			((GameForm)this).DrawAllFukidashi(g);
		}

		public void InitTouchObject() {
			((SubForm)this).InitTouchObject();
		}

		public void SetShootX(int x) {
			((SubForm)this).SetShootX(x);
		}

		public void DropObject() {
			((SubForm)this).DropObject();
		}
	}
}
