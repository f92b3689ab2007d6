/*
 * Singleton form manager running at 20 fps that, before each update, compares the top form with
 * last frame's to adjust a SubForm's wait or touch-invalid time, and on each update advances
 * real-time app data and a wrapping loop counter.
 */
using UnityEngine;
using java.lang;
using bririlin.unity.form;
using bririlin.unity.ui;
using main;

namespace form {
	public class FormManager : FormManagerBase {
		public static FormManager GetInstance() {
			if (instance_ == null) {
				instance_ = new FormManager();
			}
			return instance_;
		}
		
		internal FormManager() {
			this.SetTargetFps(20);
			// -1 means no top form has been seen yet, so the first frame's comparisons never
			// match.
			this.lastTopFormId_ = -1;
			this.lastTopFormType_ = -1;
		}
		
		public override void Resume() {
			base.Resume();
		}
		
		
		protected override void PreUpdate() {
			base.PreUpdate();
			FormBase form = this.GetTopForm();
			if (form.GetId() == 8) {
				SubForm form2 = (SubForm) form;
				if (form2.GetId() == this.lastTopFormId_ && form2.type_ == 0 && form2.type_ == this.lastTopFormType_ && form2.humanCharaIndex_ != this.lastTopFormChara_) {
					form2.wait_ = 5;
				}
				if (this.lastTopFormId_ == 2 && form2.type_ == 0) {
					form2.touchInvalidTime_ = JSystem.CurrentTimeMillis();
				}
				this.lastTopFormType_ = form2.type_;
				this.lastTopFormChara_ = form2.humanCharaIndex_;
			}
			// Set after the checks so they compare against the previous frame's form id.
			this.lastTopFormId_ = form.GetId();
		}

		protected override void Updated() {
			AppData appData = AppData.GetInstance();
			appData.RealTimeProcess();
			// Stays non-negative: int.MaxValue - 1 plus one wraps to 0.
			this.loopCounter_ = (this.loopCounter_ + 1) % int.MaxValue;
			base.Updated();
		}

		protected override void PreDraw() {
			base.PreDraw();
		}

		protected override void Drawn() {
			base.Drawn();
		}		

		protected override bool DoTerminationDialog() {
			// With this flag set, quit goes through TalkingDataGA and false is returned without
			// showing a dialog.
			if(GameDefines.B_NeedCallSDKQuit) {
				TalkingDataGA.DoSDKCallQuit();

				return false;
			}

			Dialog dialog = new Dialog(3, "確認");
			dialog.SetText("ゲームを終了します");

			// YESボタンが押されたかチェック
			if(dialog.Show() == 4) {
				return true;
			}
			return false;
		}

		private static FormManager instance_ = null;
		
		private int lastTopFormId_;
		private int lastTopFormType_;
		private int lastTopFormChara_;
		
		public int loopCounter_;
		
		private int selectKeyWait_;
	}
}
