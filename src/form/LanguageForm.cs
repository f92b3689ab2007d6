using System;
using bririlin.unity.surface;
using bririlin.unity.ui;
using bririlin.unity.util;

namespace form {
	// 起動フォーム (AppData.frmBoot_): 言語選択のあとタイトルへ. The game carries one language (the
	// one of its text), so there is nothing to choose: it goes straight to the title.
	public class LanguageForm : MyFormBase {
		public const int FORMID_LANGUAGE = 0;

		// 選べる言語
		private static string[] languages_ = null;

		public LanguageForm() : base(FORMID_LANGUAGE) {
		}

		public override string ToString() {
			return "LanguageForm";
		}

		public static string[] GetLanguages() {
			if (languages_ == null) {
				languages_ = new string[] { Language.GetLanguageCode() };
			}
			return languages_;
		}

		public override bool Init() {
			base.Init();
			SetSoftLabel("", "", null, null);
			return true;
		}

		public override bool Update() {
			base.Update();
			if (GetLanguages().Length <= 1) {
				formMan_.ChangeCurrentForm(new TitleForm(), false);
			}
			return true;
		}

		// タイトルの言語ボタン: shown only when there is another language to change to, so none here
		public static void DrawButton(Graphics g, Action onPush, int size) {
		}

		// 言語ボタンへのタッチ (false consumes the event); with one language there is no button
		public static bool OnTouchEvent(TouchEvent e) {
			return true;
		}
	}
}
