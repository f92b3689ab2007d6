/*
 * Drives the detail windows and the customer list. The customer detail and the job list keep only
 * humanProductId_ and look the customer up in GameForm.allHumans_ on each update, so they close
 * with result_ -1 once that customer is gone. The job list is pushed from the customer detail;
 * choosing a job there tries the change, pops the list and pushes a message with the outcome.
 */
using bririlin.unity.ui;
using data;
using game;
using main;

namespace form
{
	// 詳細ウインドウ: お客 (45 = GameForm.BOTTOM_INFO_OFF_ZURE_Y)、動物 (65)、ブロック (46) と転職先の一覧 (TYPE_JOBCHANGE_LIST)
	public partial class SubForm : MyFormBase
	{
		// タップしたお客 (帰ったら null)
		private Human DetailHuman()
		{
			for(int i = 0; i < GameForm.allHumans_.Size(); i++) {
				if(GameForm.allHumans_.ElementAt(i).productId_ == humanProductId_) {
					return GameForm.allHumans_.ElementAt(i);
				}
			}
			return null;
		}

		// お客: 決定で転職先の一覧へ。一覧: 決定で選んだ仕事に挑戦し、結果を出す。どちらも戻るで閉じる
		private bool UpdateDetail()
		{
			Human h = DetailHuman();
			if((type_ == 45 || type_ == TYPE_JOBCHANGE_LIST) && h == null) {
				result_ = -1;
				Pop();
				return true;
			}
			if(type_ == 45 && canvas_.CheckKeyPulse(1048576)) {
				// The list works on the base human of the tapped customer, kept in
				// nowJobChangeHuman for the list to read.
				nowJobChangeHuman = h.GetThisBaseHuman();
				SubForm list = new SubForm(TYPE_JOBCHANGE_LIST);
				list.humanProductId_ = humanProductId_;
				list.select_ = 0;
				return Push(list);
			}
			if(type_ != TYPE_JOBCHANGE_LIST) {
				return UpdateClose();
			}
			int n = AppData.jobData_.Length;
			if(canvas_.CheckKeyRepeat(131072)) {
				// Wraps around: with 5 jobs, moving back from 0 gives (0 + 4) % 5 = 4.
				select_ = (select_ + n - 1) % n;
			}
			if(canvas_.CheckKeyRepeat(524288)) {
				select_ = (select_ + 1) % n;
			}
			if(!canvas_.CheckKeyPulse(1048576)) {
				return UpdateBack();
			}
			nowChallengeJob = AppData.jobData_[select_];
			nowJobSame = nowJobChangeHuman.jobId_ == nowChallengeJob.id_;
			// A change is rolled only for a different job; the starting text is the message saying
			// the customer still has the job, and the next two branches replace it.
			nowJobChangeSuccess = !nowJobSame && GetJobChangeSuccess(nowJobChangeHuman, nowChallengeJob);
			string text = LT("<0>は今も<1>です", h.GetName() + "\t" + nowChallengeJob.name_);
			if(nowJobChangeSuccess) {
				// Both the base human and the tapped customer receive the new job id.
				nowJobChangeHuman.jobId_ = h.jobId_ = nowChallengeJob.id_;
				text = LT("<0>は<1>になりました", h.GetName() + "\t" + nowChallengeJob.name_);
			}
			else if(!nowJobSame) {
				text = LT("<0>は<1>になれませんでした (確率 <2>%)", h.GetName() + "\t" + nowChallengeJob.name_ + "\t" + GetJobChangeProb(nowJobChangeHuman, nowChallengeJob));
			}
			result_ = select_;
			Pop();
			return Push(text);
		}

		// お客一覧: 上下で選び、決定で閉じてそのお客を追う (GameForm.nowPursuitHumanProductId_、画面の真ん中に映り続ける)
		private bool UpdateCustomerList()
		{
			int n = GameForm.allHumans_.Size();
			if(n == 0) {
				return UpdateClose();
			}
			// Brought back into 0 to n-1 in case the list is now shorter than the stored
			// selection.
			select_ = select_ % n;
			if(!canvas_.CheckKeyPulse(1048576)) {
				if(canvas_.CheckKeyRepeat(131072)) {
					select_ = (select_ + n - 1) % n;
				}
				if(canvas_.CheckKeyRepeat(524288)) {
					select_ = (select_ + 1) % n;
				}
				// Keeps the selection inside a seven-row window: with scroll 0 and select 9, 9 >=
				// 7 moves scroll to 3, so rows 3 to 9 are shown.
				scrollValue_ = select_ < scrollValue_ ? select_ : select_ >= scrollValue_ + 7 ? select_ - 6 : scrollValue_;
				return UpdateBack();
			}
			GameForm.nowPursuitHumanProductId_ = GameForm.allHumans_.ElementAt(select_).productId_;
			return CloseToMap();
		}

		private void DrawDetail(Graphics g)
		{
			Human h = DetailHuman();
			Human b = h == null ? null : h.GetThisBaseHuman();
			Animal a = object_ as Animal;
			// Window 65 is titled with the animal's name and 46 with the block's; any other window
			// uses the customer's name, or nothing once the customer is gone.
			string title = type_ == 65 ? a.GetName() : type_ == 46 ? nowDetailBlock_.GetName() : h == null ? "" : h.GetName();
			DrawNewWindow(222, 180, g, 14, 32, 211, 150, title);
			g.SetOrigin(0, boxOffY_ALL_ + 20);
			g.SetColor(AppData.COLOR_TEXT_BLACK);
			string[] rows = new string[0];
			if(type_ == 45 && b != null) {
				Job job = AppData.GetTargetJob(h.jobId_);
				rows = new string[] { job == null ? "" : job.name_, "Lv " + h.GetLv(), "運動 " + b.staSport_, "魅力 " + b.staIQ_, "ラブ " + b.staSense_, "ｶﾘｽﾏ " + b.staCharm_ };
			}
			else if(type_ == 65) {
				rows = new string[] { "Lv " + a.GetLv() };
			}
			else if(type_ == 46) {
				Block k = nowDetailBlock_;
				rows = new string[] { "Lv " + k.GetLv(), "自然 " + k.GetParamNature_(), "快適 " + k.GetParamComfort_(), "娯楽 " + k.GetParamFun_(), "運動 " + k.GetParamSport_() };
			}
			else if(type_ == TYPE_JOBCHANGE_LIST && nowJobChangeHuman != null) {
				rows = new string[AppData.jobData_.Length];
				for(int i = 0; i < rows.Length; i++) {
					rows[i] = (i == select_ ? "▶" : "") + AppData.jobData_[i].name_ + " " + GetJobChangeProb(nowJobChangeHuman, AppData.jobData_[i]) + "%";
					surface.GameView.AddTouch(g, 10, 30, 62 + i * 16, 180, 16, 131072 | i);
				}
			}
			for(int i = 0; i < rows.Length; i++) {
				// Job rows are 16 apart, matching their 16-high touch areas that start at y 62;
				// other windows space rows 18 apart, and the job-change entry follows the last
				// row.
				g.DrawString(rows[i], 30, 64 + i * (type_ == TYPE_JOBCHANGE_LIST ? 16 : 18));
			}
			if(type_ == 45) {
				g.DrawString("▶" + LT("転職"), 30, 64 + rows.Length * 18);
				surface.GameView.AddTouch(g, 10, 30, 62 + rows.Length * 18, 180, 18, surface.GameView.KEYID_SELECT);
			}
		}
	}
}
