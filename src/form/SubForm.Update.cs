/*
 * Per-frame input handling and drawing for SubForm, both dispatched on type_. Update plays any
 * queued sound effects, waits out wait_, and then hands the frame to one Update* handler, while
 * _draw picks the matching Draw* routine. Handlers share select_, page_, frame_, scrollValue_ and
 * similar fields with their drawers, so a value set on input is what the next draw shows. Most
 * handlers finish by writing result_ and calling Pop, or fall back to UpdateBack, which closes
 * with -1 on soft label 1. Menu rows are resolved by their label text through DoMenu, which pushes
 * child SubForms.
 */
using System;
using bririlin.unity.ui;
using bririlin.unity.util;
using bririlin.unity.surface;
using java.util;
using main;
using data;
using Assets.Scripts.data;

namespace form
{
	public partial class SubForm : MyFormBase
	{
		// 最後に見たサブメニュー行 (タッチで変わったかを見る; 行のタッチで -1 に戻す)
		private int subMenuSeen_ = -1;

		/// <summary>
		/// 1フレームの処理: 種類ごとにキーとタッチを見て、結果を result_ に入れて閉じる。
		/// </summary>
		public override bool Update()
		{
			base.Update();
			// Soft labels are refreshed before any handler below checks IsPushSoftLabel.
			SetSoftlabel();
			// Each queued sound slot is played once and reset to -1, so a value of 0 or above
			// means a sound is pending.
			if(jingleReserv_ >= 0) {
				apdat_.PlaySe(jingleReserv_);
				jingleReserv_ = -1;
			}
			if(jingle_ >= 0) {
				apdat_.PlaySe(jingle_);
				jingle_ = -1;
			}
			// 話者が変わった直後などは少し待つ
			if(wait_ > 0) {
				// While wait_ counts down no handler runs, so key presses in these frames are
				// ignored.
				wait_--;
				return true;
			}
			// Talk-style types share UpdateTalk, and _draw repeats the same list, so a new talk
			// type must be added to both places.
			if(type_ == 0 || type_ == 5 || type_ == 26 || type_ == 53 || type_ == 82 || type_ == TYPE_DEVELOP_CHIP || type_ == 84
			   || type_ == TYPE_DISCOVER_ANIMAL || type_ == 52) {
				return UpdateTalk();
			}
			if(type_ == 24) {
				return UpdateNews();
			}
			// Dialog types are handled here only when selectButtons_ exists; without buttons they
			// fall through and end in UpdateClose.
			if(selectButtons_ != null && (type_ == TYPE_DIALOG || type_ == TYPE_DIALOG_START || type_ == TYPE_DIALOG_CONFIRM || type_ == TYPE_DIALOG_AUTOSAVE
			   || type_ == TYPE_DIALOG_LOADERROR || type_ == TYPE_DIALOG_NODATA || type_ == TYPE_DIALOG_LOCK || type_ == TYPE_INVEST_DIALOG)) {
				return UpdateDialog();
			}
			if(type_ == TYPE_MAIN_MENU) {
				return UpdateMainMenu();
			}
			if(type_ == TYPE_SAVE_MENU) {
				// The save menu closes with the highlighted row as result_ once FrameMenu returns
				// a non-null row.
				int[] row = FrameMenu(-1);
				if(row != null) {
					result_ = select_;
					Pop();
				}
				return true;
			}
			if(menus_ != null && (type_ == TYPE_SYSTEM_MENU || type_ == TYPE_BUILD_MENU || type_ == TYPE_BBS_MENU || type_ == TYPE_INFO_MENU
			   || type_ == TYPE_SUB_MENU || type_ == TYPE_IMPROVE_MENU || type_ == TYPE_EVENT_MENU || type_ == TYPE_DEVELOP_MENU || type_ == TYPE_ACT_MENU)) {
				// While dialog_ is set, each frame goes to CheckEndDialog, which reads the
				// dialog's result and clears it.
				if(dialog_ != null) {
					return CheckEndDialog();
				}
				int[] row = FrameMenu(-1);
				// row[0] indexes MENU_STR; a confirm on a locked row does nothing and the menu
				// stays open.
				if(row != null && !IsMenuLocked(MENU_STR[row[0]])) {
					return DoMenu(MENU_STR[row[0]]);
				}
				return true;
			}
			if(type_ == TYPE_CONFIG) {
				return UpdateConfig();
			}
			if(type_ == TYPE_HOWTOPLAY) {
				return UpdateHowToPlay();
			}
			if(type_ == TYPE_CUSTOMER_DATA_2) {
				return UpdateCustomerList();
			}
			if(type_ == TYPE_SORTITEM_2) {
				// Keys 65536 and 262144 page between 0 and scrollMax_ without resetting select_,
				// so UpdateHaveItem checks the combined index against the list size before using
				// it.
				if(canvas_.CheckKeyRepeat(65536) && scrollPageNow_ > 0) {
					scrollPageNow_--;
				}
				if(canvas_.CheckKeyRepeat(262144) && scrollPageNow_ < scrollMax_) {
					scrollPageNow_++;
				}
				return UpdateHaveItem();
			}
			if(type_ == 20) {
				return UpdateCompositionList();
			}
			if(type_ == 21) {
				return UpdateCompositionInfo();
			}
			if(type_ == TYPE_BBS || type_ == TYPE_RESEARCH) {
				return UpdateBoard();
			}
			if(type_ == 48) {
				return UpdateQuestDetail();
			}
			if(type_ == TYPE_CHIP_UNLOCK || type_ == TYPE_AREA_UNLOCK) {
				return UpdateUnlock();
			}
			if(type_ == 51) {
				return UpdateChallengeSelect();
			}
			if(type_ == 63) {
				return UpdateConcourSelect();
			}
			if(type_ == 47) {
				return UpdateParkKind();
			}
			if(type_ == 25 || type_ == 55 || type_ == TYPE_CONCOUR) {
				return UpdateResultWindow();
			}
			// Summon types form a contiguous range, so any type code between these two bounds is
			// routed here.
			if(type_ >= TYPE_SUMMON_ANIMAL && type_ <= TYPE_SUMMON_ANIMAL_MENU) {
				return UpdateSummon();
			}
			if(type_ == 23) {
				// Type 23 runs three update steps every frame and closes only on soft label 1,
				// without setting result_.
				UpdateMakeUseObject();
				UpDateMakeEffect();
				UpdateMakeExp();
				if(apdat_.IsPushSoftLabel(1)) {
					Pop();
				}
				return true;
			}
			if(type_ == 45 || type_ == 65 || type_ == 46 || type_ == TYPE_JOBCHANGE_LIST) {
				return UpdateDetail();
			}
			// Any type not matched above closes on confirm with result_ = select_, or on back with
			// -1.
			return UpdateClose();
		}

		/// <summary>
		/// 種類ごとの本体の描画 (Draw が原点を合わせてから呼ぶ)。
		/// </summary>
		private void _draw(Graphics g)
		{
			// These branches mirror Update's dispatch, so a type added there also needs its draw
			// routine here.
			if(type_ == 0 || type_ == 5 || type_ == 26 || type_ == 53 || type_ == 82 || type_ == TYPE_DEVELOP_CHIP || type_ == 84
			   || type_ == TYPE_DISCOVER_ANIMAL || type_ == 52) {
				DrawTalkWindow(g);
			}
			else if(type_ == 24) {
				// News scrolls by whole pages of 18-pixel lines: with six lines per page, page 2
				// shifts the text up by 2 * 6 * 18 = 216.
				DrawTextWindow(g, object_ as string, page_ * NEWS_LINES * 18);
			}
			else if(type_ == TYPE_HOWTOPLAY) {
				DrawTextWindow(g, LT("遊び方") + " " + (page_ + 1) + "/" + apdat_.manualTexts_.Length, 0);
				// The arrows bob with frame_ % 20 / 5, an offset from 0 to 3 pixels that
				// UpdateHowToPlay advances each frame.
				surface.GameView.AddTouch(g, 1, 120 - ARROR_WIDTH - 6 - frame_ % 20 / 5, 49, apdat_.resCom_.seb[TYPE_RANKING], 3, surface.GameView.KEYID_LEFT);
				surface.GameView.AddTouch(g, 1, 120 + ARROR_WIDTH + 3 + frame_ % 20 / 5, 49, apdat_.resCom_.seb[TYPE_RANKING], 2, surface.GameView.KEYID_RIGHT);
			}
			else if(selectButtons_ != null && (type_ == TYPE_DIALOG || type_ == TYPE_DIALOG_START || type_ == TYPE_DIALOG_CONFIRM || type_ == TYPE_DIALOG_AUTOSAVE
			        || type_ == TYPE_DIALOG_LOADERROR || type_ == TYPE_DIALOG_NODATA || type_ == TYPE_DIALOG_LOCK || type_ == TYPE_INVEST_DIALOG)) {
				DrawDialogWindow(g);
			}
			// 施設の詳細 (GameForm.ShowChipDetail: ボタンのない MAP_DEPTH_ALL か 54)、ランドマークならその情報
			else if(type_ == GameForm.MAP_DEPTH_ALL || type_ == 54) {
				// nowDetailChip_ must already be set; landmark details are added only when the
				// chip maps to a landmark.
				DrawNewWindow(222, 180, g, 14, 32, 211, 150, nowDetailChip_.GetName());
				LandMark lm = AppData.GetTargetLandMarkFromChip(nowDetailChip_);
				if(lm != null) {
					DrawLandmarkInfo(g, lm);
				}
			}
			else if(type_ == TYPE_MAIN_MENU) {
				DrawMenu2(g, 0, 0);
				// TapTap と 二维码 (SetTouchValue 0x240000 / 0x220000)
				g.SetOrigin(0, 0);
				g.DrawString("TapTap", 218, 206, 2);
				surface.GameView.AddTouch(g, 4, 196, 202, 44, 18, 0x240000);
				g.DrawString("二维码", 218, 228, 2);
				surface.GameView.AddTouch(g, 4, 196, 224, 44, 18, 0x220000);
			}
			else if(menus_ != null && (type_ == TYPE_SAVE_MENU || type_ == TYPE_SYSTEM_MENU || type_ == TYPE_BUILD_MENU || type_ == TYPE_BBS_MENU
			        || type_ == TYPE_INFO_MENU || type_ == TYPE_SUB_MENU || type_ == TYPE_IMPROVE_MENU || type_ == TYPE_EVENT_MENU
			        || type_ == TYPE_DEVELOP_MENU || type_ == TYPE_ACT_MENU)) {
				// The second argument is 1 only when this menu was opened as a submenu of another
				// form.
				DrawMenu(g, submenuParent_ != null ? 1 : 0, submenuIndex_);
			}
			else if(type_ == TYPE_CONFIG) {
				DrawConfigWindow(g);
			}
			else if(type_ == TYPE_SORTITEM_2) {
				DrawHaveItem(g);
				// The blue overlay must come after DrawHaveItem so it paints over the plain row
				// name.
				DrawHaveItemSelect(g);
			}
			else if(type_ == 20) {
				DrawSelectCompositionWindow(g);
			}
			else if(type_ == 21) {
				DrawCompositionInfoWindow(g);
			}
			else if(type_ == TYPE_BBS || type_ == TYPE_RESEARCH) {
				// Board data is reorganised here as well as in UpdateBoard. Research (kind 3) is
				// passed to DrawVariosQuest as 4; other kinds pass unchanged.
				OrganizeBbsData();
				DrawNewWindow(222, 180, g, 14, 32, 211, 150, BoardTitle());
				g.SetOrigin(0, boxOffY_ALL_ + 20);
				DrawVariosQuest(g, BoardList(), BoardKind() == 3 ? 4 : BoardKind());
			}
			else if(type_ == TYPE_CHIP_UNLOCK || type_ == TYPE_AREA_UNLOCK) {
				DrawUnlockNeeds(g);
			}
			else if(type_ == 51) {
				DrawNewWindow(222, 180, g, 14, 32, 211, 150, MENU_STR[MENU_CHALLENGE]);
				for(int i = 0; i < AppData.challengeData_.Length; i++) {
					// Rows sit 18 pixels apart from y 70, the same pitch as the park-kind and
					// summon lists.
					g.DrawString((i == select_ ? "▶" : "") + AppData.challengeData_[i].GetName(), 120, 70 + i * 18, 2);
				}
			}
			else if(type_ == 63) {
				DrawNewWindow(222, 180, g, 14, 32, 211, 150, MENU_STR[MENU_CONCOUR]);
				for(int i = 0; i < tConcSelectVec_.Size(); i++) {
					int[] e = tConcSelectVec_.ElementAt(i);
					g.DrawString((i == select_ ? "▶" : "") + AppData.GetTargetAward(e[0]).name_ + " Lv" + e[1], 120, 70 + i * 18, 2);
				}
			}
			else if(type_ == 47) {
				DrawParkKind(g);
			}
			else if(type_ == 25) {
				DrawContestWindow(g);
			}
			else if(type_ == 55) {
				DrawParkRankingWindow(g);
			}
			else if(type_ == TYPE_CONCOUR) {
				// The contest screen draws in three layers: sampling window, audience, then text
				// on top.
				DrawConcourSamplingWindow(g);
				DrawConcourAudience(g);
				DrawConcourStringOnly(g);
			}
			else if(type_ == TYPE_RANKING_INVITATION) {
				DrawParkRankingInvitationWindow(g);
			}
			else if(type_ == TYPE_STATUS || type_ == TYPE_SPOT_INFO || type_ == TYPE_CUSTOMER_DATA_2) {
				DrawInfoList(g);
			}
			else if(type_ >= TYPE_SUMMON_ANIMAL && type_ <= TYPE_SUMMON_ANIMAL_MENU) {
				DrawSummon(g);
			}
			else if(type_ == 23) {
				DrawMakeWindow(g);
				DrawMakeUseObject(g);
				DrawMakeEffect(g);
				DrawMakeExp(g);
				DrawMakeLvupWindow(g);
			}
			else if(type_ == 45 || type_ == 65 || type_ == 46 || type_ == TYPE_JOBCHANGE_LIST) {
				DrawDetail(g);
			}
		}

		// ロック解除の条件: 名前・必要な値・今の値 (施設のお金は解除した回数倍、CheckAchieveLockChipAll と同じ)
		private void DrawUnlockNeeds(Graphics g)
		{
			Chip c = nowUnlockChip_;
			Area a = nowUnlockArea_;
			// Flattened lock table of four triples (kind, value, extra value); a negative kind
			// marks an unused slot.
			int[] l = type_ == TYPE_CHIP_UNLOCK
				? new int[] { c.lock_kind_1_, c.lock_val_1_, c.lock_val_1b_, c.lock_kind_2_, c.lock_val_2_, c.lock_val_2b_, c.lock_kind_3_, c.lock_val_3_, c.lock_val_3b_, c.lock_kind_4_, c.lock_val_4_, c.lock_val_4b_ }
				: new int[] { a.lock_kind_1_, a.lock_val_1_, a.lock_val_1b_, a.lock_kind_2_, a.lock_val_2_, a.lock_val_2b_, a.lock_kind_3_, a.lock_val_3_, a.lock_val_3b_, a.lock_kind_4_, a.lock_val_4_, a.lock_val_4b_ };
			// The kind-0 requirement of a chip scales with earlier unlocks of that kind: after 2
			// unlocks a value of 500 shows as 500 * 3 = 1500. Areas always use 1.
			int mul = type_ == TYPE_CHIP_UNLOCK ? GameForm.chipUnlockCount_[c.kind_] + 1 : 1;
			DrawNewWindow(222, 180, g, 14, 32, 211, 150, type_ == TYPE_CHIP_UNLOCK ? c.GetName() : a.GetName());
			g.SetOrigin(0, boxOffY_ALL_ + 20);
			g.SetColor(AppData.COLOR_TEXT_BLACK);
			// row counts only the lines actually drawn, so skipped slots leave no gaps.
			for(int i = 0, row = 0; i < 12; i += 3) {
				if(l[i] < 0) {
					continue;
				}
				int val = l[i] == 0 ? l[i + 1] * mul : l[i + 1];
				g.DrawString(GameForm.GetLockName(l[i]) + " " + GameForm.GetLockValString(l[i], val, l[i + 2]) + " " + GameForm.GetLockValPossessString(l[i], val, l[i + 2]), 30, 64 + row++ * 18);
			}
		}

		// 情報の一覧: お客・スポット・全体情報 (全体情報は 3 タブ、タブのタッチは OnTouchCamera が selMenu_ に)
		private void DrawInfoList(Graphics g)
		{
			// TYPE_STATUS follows selMenu_ (0 totals, 1 customers, 2 facilities), the customer
			// list is fixed at 1, and any other type uses 3 for the spot list.
			int tab = type_ == TYPE_STATUS ? selMenu_ : type_ == TYPE_CUSTOMER_DATA_2 ? 1 : 3;
			Vector<string> rows = new Vector<string>();
			if(tab == 0) {
				rows.AddElement(apdat_.GetParkName());
				rows.AddElement(LT("所持金") + " " + AppData.CommaSeparate(apdat_.GetMoney()));
				rows.AddElement("自然 " + GameForm.GetAllBlockNatureSum());
				rows.AddElement("快適 " + GameForm.GetAllBlockComfortSum());
				rows.AddElement("娯楽 " + GameForm.GetAllBlockFunSum());
				rows.AddElement("運動 " + GameForm.GetAllBlockSportSum());
			}
			// The tab test is in each loop condition, so only the active tab fills rows. The
			// marker appears only in the customer list, where select_ picks a customer.
			for(int i = 0; tab == 1 && i < GameForm.allHumans_.Size(); i++) {
				rows.AddElement((type_ == TYPE_CUSTOMER_DATA_2 && i == select_ ? "▶" : "") + GameForm.allHumans_.ElementAt(i).GetName());
			}
			for(int i = 0; tab == 2 && i < GameForm.allChips_.Size(); i++) {
				rows.AddElement(GameForm.allChips_.ElementAt(i).GetName());
			}
			for(int i = 0; tab == 3 && i < nowSpotList_.Size(); i++) {
				rows.AddElement(GameForm.GetSpotName(nowSpotList_.ElementAt(i)));
			}
			string title = MENU_STR[type_ == TYPE_STATUS ? MENU_WORLD_INFO : tab == 1 ? MENU_CUSTOMER_LIST : MENU_SPOT];
			DrawNewWindow(222, 180, g, 14, 32, 211, 150, title + " " + rows.Size());
			g.SetOrigin(0, boxOffY_ALL_ + 20);
			int top = 64;
			if(type_ == TYPE_STATUS) {
				// Records the absolute y of the tab row, the origin plus 52.
				nowTabOrgY_ = g.GetOriginY() + 52;
				string[] tabs = { MENU_STR[MENU_WORLD_INFO], MENU_STR[MENU_CUSTOMER_LIST], MENU_STR[MENU_BUILD_LIST] };
				for(int i = 0; i < 3; i++) {
					DrawCommand(g, tabs[i], 50 + i * 70, 60, 2, i == selMenu_, 4, false);
				}
				surface.GameView.AddTouch(g, 17, 0, 52, 240, 38, 0, TouchOption.Drag(1, 1));
				// With tabs the list starts lower (92 instead of 64) and shows 6 rows instead of
				// 7.
				top = 92;
			}
			g.SetColor(AppData.COLOR_TEXT_BLACK);
			// Rows from scrollValue_ are drawn: with 10 rows and scrollValue_ 5 on the status
			// screen, only rows 5 to 9 remain and appear.
			for(int i = scrollValue_; i < rows.Size() && i < scrollValue_ + (type_ == TYPE_STATUS ? 6 : 7); i++) {
				g.DrawString(rows.ElementAt(i), 30, top + (i - scrollValue_) * 18);
			}
		}

		// ---------------------------------------------------------------- 動物を呼ぶ (エリアのアイコン)

		// 70: 0x200000|行 で選択へ (0 は 69、1 は 68)。68/69: 区分 (エリアの種類と同じ番号) を選び、呼ぶ動物を決めて結果 (66/67) へ。
		// 66/67: 成功なら今のエリアに動物を出し (毎時の来訪と同じ MakeAnimalToArea)、失敗なら 10500 の会話
		private bool UpdateSummon()
		{
			// result marks the two result screens, where the arrow keys do nothing. n is 2 rows on
			// the menu and 4 categories on the selection screens.
			bool result = type_ == TYPE_SUMMON_ANIMAL || type_ == TYPE_SUMMON_ANIMAL_DEF;
			int n = type_ == TYPE_SUMMON_ANIMAL_MENU ? 2 : 4;
			if(!result && canvas_.CheckKeyRepeat(131072)) {
				select_ = (select_ + n - 1) % n;
			}
			if(!result && canvas_.CheckKeyRepeat(524288)) {
				select_ = (select_ + 1) % n;
			}
			// Without a confirm pulse only back is checked, so every action below requires
			// confirm.
			if(!canvas_.CheckKeyPulse(1048576)) {
				return UpdateBack();
			}
			if(type_ == TYPE_SUMMON_ANIMAL_MENU) {
				// The menu forwards its row through SetTouchValue(0x200000, row), the same value a
				// touch on that row produces.
				SetTouchValue(0x200000, select_);
			}
			else if(!result && summonAnimalCategoryProbAll_[select_] > 0) {
				nowSummonAnimal_ = GameForm.GetSummonAnimalKind(select_, animalSummonDataAll_);
				Push(type_ == TYPE_SUMMON_ANIMAL_SELECT ? MakeSummonAnimalForm(nowSummonAnimal_.summonCost_) : MakeSummonAnimalDefForm(nowSummonAnimal_.summonCost_));
			}
			else if(result) {
				// result_ is 0 on success and -1 on failure; Pop is called before the animal is
				// spawned or the talk form is made.
				result_ = nowSummonAnimalSuccess_ ? 0 : -1;
				Pop();
				if(nowSummonAnimalSuccess_) {
					GameForm.MakeAnimalToArea(nowSummonAreaProductId_, nowSummonAnimal_.kind_);
				}
				else {
					GameForm.MakeTalkForm2(10500);
				}
			}
			return true;
		}

		private void DrawSummon(Graphics g)
		{
			DrawNewWindow(222, 180, g, 14, 32, 211, 150, MENU_STR[MENU_ANIMAL_SUMMON]);
			g.SetOrigin(0, boxOffY_ALL_ + 20);
			g.SetColor(AppData.COLOR_TEXT_BLACK);
			if(type_ == TYPE_SUMMON_ANIMAL || type_ == TYPE_SUMMON_ANIMAL_DEF) {
				g.DrawString(nowSummonAnimal_.name_ + " " + nowAnimalSummonProb_ + "%", 120, 70, 2);
				return;
			}
			for(int i = 0; i < (type_ == TYPE_SUMMON_ANIMAL_MENU ? 2 : 4); i++) {
				// Category i shows the name of area i + 2, so categories 0 to 3 map to areas 2 to
				// 5, followed by that category's probability.
				string row = type_ == TYPE_SUMMON_ANIMAL_MENU ? MENU_STR[MENU_ANIMAL_SUMMON] + " " + (i + 1) : AppData.GetTargetArea(i + 2).GetName() + " " + summonAnimalCategoryProbAll_[i];
				g.DrawString((i == select_ ? "▶" : "") + row, 120, 70 + i * 18, 2);
				surface.GameView.AddTouch(g, 10, 40, 62 + i * 18, 160, 18, 131072 | i);
			}
		}

		// ---------------------------------------------------------------- 会話・イベント・お知らせ

		// 決定で文字送り、最後のページで閉じる
		private bool UpdateTalk()
		{
			// 出た直後 500ms は送らない (Draw がタッチも消す)
			if(touchInvalidTime_ != 0L && java.lang.JSystem.CurrentTimeMillis() - touchInvalidTime_ < 500L) {
				return true;
			}
			// Confirm first flushes a text layout that has not ended; only a finished page
			// advances to the next textAry_ entry, and after the last entry the form closes with
			// 0.
			if(canvas_.CheckKeyPulse(1048576)) {
				if(textLay_ != null && !textLay_.IsEnd()) {
					textLay_.Flush();
				}
				else if(textAry_ != null && textIdx_ + 1 < textAry_.Length) {
					textIdx_++;
					textLay_.SetText(textAry_[textIdx_]);
				}
				else {
					result_ = 0;
					Pop();
				}
			}
			return true;
		}

		private bool UpdateNews()
		{
			// Each confirm advances one page: with pagesNum_ 3, the third press sets page_ to 3
			// and closes with 0. Back closes at once with -1.
			if(canvas_.CheckKeyPulse(1048576)) {
				page_++;
				if(page_ >= pagesNum_) {
					result_ = 0;
					Pop();
				}
			}
			else if(apdat_.IsPushSoftLabel(1)) {
				result_ = -1;
				Pop();
			}
			return true;
		}

		private bool UpdateHowToPlay()
		{
			frame_++;
			// old lets the text be reloaded and flushed only when the page actually changed.
			int old = page_;
			if(canvas_.CheckKeyRepeat(65536) && page_ > 0) {
				page_--;
			}
			// Paging clamps at the first and last manual page rather than wrapping.
			if(canvas_.CheckKeyRepeat(262144) && page_ < apdat_.manualTexts_.Length - 1) {
				page_++;
			}
			if(old != page_) {
				textLay_.SetText(apdat_.manualTexts_[page_]);
				textLay_.Flush();
			}
			return UpdateClose();
		}

		private void DrawTalkWindow(Graphics g)
		{
			int h = view_.GetGameHeight();
			g.SetOrigin(0, 0);
			// The box is anchored to the bottom of the game area: with a height of 320 it spans y
			// 236 to 310.
			apdat_.DrawBox(g, 20, h - 84, 220, h - 10);
			if(textLay_ != null) {
				textLay_.Draw(g, 34, h - 78);
			}
			surface.GameView.AddTouch(2);
		}

		// 見出し付きの文章ウィンドウ (scroll 分だけ上にずらして枠で切る)
		private void DrawTextWindow(Graphics g, string title, int scroll)
		{
			DrawNewWindow(222, 180, g, 14, 32, 211, 140, title == null ? "" : title);
			g.SetOrigin(0, boxOffY_ALL_ + 20);
			// The clip keeps text that was shifted by scroll inside the window, and ClearClip
			// stops it from cutting into later drawing.
			g.SetClip(20, 60, 200, 126);
			if(textLay_ != null) {
				textLay_.Draw(g, 47, 64 - scroll);
			}
			g.ClearClip();
			surface.GameView.AddTouch(g, 2, 0, 40, 240, 160);
		}

		// ---------------------------------------------------------------- ダイアログ

		// 左右(上下)でボタン選択、決定で result_ = ボタン番号、戻るで -1
		private bool UpdateDialog()
		{
			int n = selectButtons_.Length;
			// Two key codes move the selection each way, and it wraps: with 2 buttons, stepping
			// back from 0 gives (0 + 2 - 1) % 2 = 1.
			if(canvas_.CheckKeyRepeat(65536) || canvas_.CheckKeyRepeat(131072)) {
				select_ = (select_ + n - 1) % n;
			}
			if(canvas_.CheckKeyRepeat(262144) || canvas_.CheckKeyRepeat(524288)) {
				select_ = (select_ + 1) % n;
			}
			if(canvas_.CheckKeyPulse(1048576)) {
				result_ = select_;
				Pop();
			}
			else if(apdat_.IsPushSoftLabel(1)) {
				result_ = -1;
				Pop();
			}
			return true;
		}

		private void DrawDialogWindow(Graphics g)
		{
			int h = view_.GetGameHeight();
			g.SetOrigin(0, 0);
			string[] lines = StringUtil.Split(text_, "\n");
			// Each text line is 16 pixels, so subtracting 8 per line centres the block: with
			// height 240 and 2 lines, top = 120 - 20 - 16 = 84.
			int top = h / 2 - 20 - lines.Length * 8;
			apdat_.DrawBox(g, 16, top - 8, 224, top + lines.Length * 16 + 34);
			g.SetColor(AppData.COLOR_TEXT_BLACK);
			for(int i = 0; i < lines.Length; i++) {
				g.DrawString(lines[i], 120, top + i * 16, 2);
			}
			int n = selectButtons_.Length;
			for(int i = 0; i < n; i++) {
				// Buttons are 72 pixels apart and centred on x 120: two buttons sit at 84 and 156,
				// three at 48, 120 and 192.
				int bx = 120 + (i * 2 - (n - 1)) * 36;
				int[] r = DrawCommand(g, selectButtons_[i], bx, top + lines.Length * 16 + 8, 2, i == select_, 4, i == select_);
				// Each button's touch carries 131072 | i, the same code form used by other list
				// rows.
				surface.GameView.AddTouch(g, 10, r[0], r[1], r[2], r[3], 131072 | i);
			}
		}

		// ---------------------------------------------------------------- メインメニュー (開発/行動/情報/ｼｽﾃﾑ)

		private string[] GetSubMenuRows(int main)
		{
			// Main row 0 and any unknown row return null; UpdateMainMenu treats row 0 as the
			// build-mode shortcut.
			switch(main) {
				case 1: return subMenu1;
				case 2: return subMenu2;
				case 3: return subMenu3;
				case 4: return subMenu4;
			}
			return null;
		}

		private bool UpdateMainMenu()
		{
			if(dialog_ != null) {
				return CheckEndDialog();
			}
			// 左のボタンやアイコンのタッチで選ばれた項目
			if(showMainMenuVal_ >= 0 && showMainMenuVal_ != select_) {
				select_ = showMainMenuVal_;
				// Syncing subMenuSeen_ here keeps a submenu value that came with the main-row
				// change from being run as a new touch below.
				subMenuSeen_ = showSubMenuVal_;
			}
			if(apdat_.IsPushSoftLabel(14)) {
				apdat_.SaveGame();
				return Push(new SubForm(TYPE_DIALOG_AUTOSAVE));
			}
			string[] rows = GetSubMenuRows(select_);
			// サブメニュー行のタッチ (0x1B0000|i) はそのまま実行
			if(showSubMenuVal_ != subMenuSeen_) {
				subMenuSeen_ = showSubMenuVal_;
				if(rows != null && showSubMenuVal_ >= 0 && showSubMenuVal_ < rows.Length) {
					return DoSubMenu(rows[showSubMenuVal_]);
				}
				return true;
			}
			// キーでサブメニュー行を選んでいる間
			if(rows != null && showSubMenuVal_ >= 0 && showSubMenuVal_ < rows.Length) {
				if(canvas_.CheckKeyRepeat(131072)) {
					showSubMenuVal_ = (showSubMenuVal_ + rows.Length - 1) % rows.Length;
				}
				if(canvas_.CheckKeyRepeat(524288)) {
					showSubMenuVal_ = (showSubMenuVal_ + 1) % rows.Length;
				}
				// Keeping subMenuSeen_ equal after key moves stops the next frame from treating
				// the move as a touch.
				subMenuSeen_ = showSubMenuVal_;
				if(canvas_.CheckKeyPulse(1048576) || canvas_.CheckKeyPulse(262144)) {
					return DoSubMenu(rows[showSubMenuVal_]);
				}
				if(apdat_.IsPushSoftLabel(1) || canvas_.CheckKeyPulse(65536)) {
					showSubMenuVal_ = -1;
					subMenuSeen_ = -1;
				}
				return true;
			}
			int[] row = FrameMenu(-1);
			// When FrameMenu moves the main selection, any open submenu is closed.
			if(select_ != showMainMenuVal_) {
				showMainMenuVal_ = select_;
				showSubMenuVal_ = -1;
				subMenuSeen_ = -1;
			}
			if(row != null) {
				// Row 0 goes straight to build mode and closes the menu. Other rows with a submenu
				// open its first row for key navigation.
				if(select_ == 0) {
					select_ = -1;
					showMainMenuVal_ = -1;
					GameForm.ToBuildMode();
					Pop();
				}
				else if(rows != null && rows.Length > 0) {
					showSubMenuVal_ = 0;
					subMenuSeen_ = 0;
				}
			}
			return true;
		}

		// DrawMenu2 で "????" になる行は選べない
		private bool DoSubMenu(string label)
		{
			// The concours, improve and composition rows check flags 1, 4 and 7; a disabled row
			// swallows the input.
			if((label == SUB_MENU_CONCOUR && !GameForm.GetMenuEnableFlag(1)) || (label == SUB_MENU_IMPROVE && !GameForm.GetMenuEnableFlag(4)) || (label == SUB_MENU_COMP && !GameForm.GetMenuEnableFlag(7))) {
				return true;
			}
			return DoMenu(label);
		}

		// DrawMenu で "????" になる行
		private bool IsMenuLocked(string label)
		{
			// Row 36 is locked only when flags 0, 1 and 2 are all off, and rows 2 and 27 share
			// flag 4.
			return (label == MENU_STR[34] && !GameForm.GetMenuEnableFlag(0))
				|| (label == MENU_STR[35] && !GameForm.GetMenuEnableFlag(1))
				|| (label == MENU_STR[37] && !GameForm.GetMenuEnableFlag(2))
				|| (label == MENU_STR[20] && !GameForm.GetMenuEnableFlag(3))
				|| ((label == MENU_STR[2] || label == MENU_STR[27]) && !GameForm.GetMenuEnableFlag(4))
				|| (label == MENU_STR[36] && !GameForm.GetMenuEnableFlag(0) && !GameForm.GetMenuEnableFlag(1) && !GameForm.GetMenuEnableFlag(2));
		}

		// 行の名前どおりの処理
		private bool DoMenu(string label)
		{
			if(label == MENU_STR[MENU_BUILD] || label == MENU_STR[MENU_DIG] || label == MENU_STR[MENU_BLOCK] || label == MENU_STR[MENU_FACILITY]) {
				GameForm.ToBuildMode();
				// Build mode is entered first, then this form and every submenuParent_ above it
				// are popped, so nested menus all close.
				for(SubForm s = this; s != null; s = s.submenuParent_) {
					s.Pop();
				}
				return true;
			}
			if(label == MENU_STR[MENU_DEVELOP]) {
				return Push(new SubForm(TYPE_DEVELOP_MENU));
			}
			if(label == MENU_STR[MENU_ACT]) {
				return Push(new SubForm(TYPE_ACT_MENU));
			}
			if(label == MENU_STR[MENU_INFO]) {
				return Push(new SubForm(TYPE_INFO_MENU));
			}
			if(label == MENU_STR[MENU_SYSTEM]) {
				return Push(new SubForm(TYPE_SYSTEM_MENU));
			}
			if(label == MENU_STR[MENU_SAVE]) {
				apdat_.SaveGame();
				return Push(new SubForm(TYPE_DIALOG_AUTOSAVE));
			}
			if(label == MENU_STR[MENU_CONFIG]) {
				return Push(new SubForm(TYPE_CONFIG));
			}
			if(label == MENU_STR[MENU_HOWTOPLAY]) {
				return Push(new SubForm(TYPE_HOWTOPLAY));
			}
			if(label == MENU_STR[MENU_GAME_END]) {
				// The dialog is kept in dialog_ so that later frames route to CheckEndDialog.
				dialog_ = MakeDialog("ゲームを終了します", "はい\tいいえ");
				return Push(dialog_);
			}
			if(label == MENU_STR[MENU_BBS] || label == MENU_STR[MENU_BBS_LIST]) {
				// Quests and investments share TYPE_BBS; value1_ 0 or 2 selects the list through
				// BoardKind.
				SubForm s = new SubForm(TYPE_BBS);
				s.value1_ = 0;
				return Push(s);
			}
			if(label == MENU_STR[MENU_RESEARCH] || label == SUB_MENU_RESEARCH) {
				return Push(new SubForm(TYPE_RESEARCH));
			}
			if(label == MENU_STR[MENU_INVEST] || label == SUB_MENU_INVEST) {
				SubForm s = new SubForm(TYPE_BBS);
				s.value1_ = 2;
				return Push(s);
			}
			if(label == MENU_STR[MENU_IMPROVE] || label == SUB_MENU_IMPROVE) {
				ResetScrollPos();
				return Push(MakeMakeForm());
			}
			if(label == MENU_STR[MENU_CONCOUR] || label == SUB_MENU_CONCOUR) {
				return Push(MakeConcourSelectForm());
			}
			if(label == MENU_STR[3] || label == SUB_MENU_COMP) {
				return Push(MakeItemCompositionForm());
			}
			if(label == MENU_STR[MENU_CHALLENGE]) {
				return Push(new SubForm(51));
			}
			if(label == MENU_STR[MENU_ANIMAL_SUMMON]) {
				return Push(MakeAnimalSummonMenuForm());
			}
			if(label == MENU_STR[MENU_CUSTOMER_LIST]) {
				return Push(new SubForm(TYPE_CUSTOMER_DATA_2));
			}
			if(label == MENU_STR[MENU_ITEM_LIST]) {
				return Push(MakeHaveItemForm());
			}
			if(label == MENU_STR[MENU_WORLD_INFO]) {
				return Push(new SubForm(TYPE_STATUS));
			}
			// 施設一覧: 全体情報の 3 つ目のタブ (Init が selMenu_ を 0 にするので Push の後で)
			if(label == MENU_STR[MENU_BUILD_LIST]) {
				SubForm s = new SubForm(TYPE_STATUS);
				Push(s);
				s.selMenu_ = 2;
				return true;
			}
			if(label == MENU_STR[MENU_SPOT]) {
				return Push(new SubForm(TYPE_SPOT_INFO));
			}
			// Unknown labels do nothing and leave the form open.
			return true;
		}

		// ｹﾞｰﾑ終了の確認: 「はい」(0) で全フォームを消す (TitleForm と同じ)
		private bool CheckEndDialog()
		{
			bool yes = dialog_.result_ == 0;
			// dialog_ is cleared before acting, so the result is used once; any result other than
			// 0 returns to normal menu input.
			dialog_ = null;
			if(yes) {
				return formMan_.RemoveAllForms();
			}
			return true;
		}

		// ---------------------------------------------------------------- 設定変更

		private int GetConfigValue(int row)
		{
			// Rows map to stored slots: priority to sysSave_ int 17, speed to saveDataEx_, BGM to
			// int 3, and every other row to int 4.
			int v = row == CONFIG_PRIORITY ? apdat_.sysSave_.ints[17] : row == CONFIG_SPEED ? GameForm.saveDataEx_[GameForm.SAVE_DATA_EX_GAMESPEED]
				: row == CONFIG_BGM ? apdat_.sysSave_.ints[3] : apdat_.sysSave_.ints[4];
			// Reversed rows show the stored value flipped: with max 3, stored 0 shows as 2.
			// SetConfigValue applies the same flip, so the two are inverses.
			return CONFIG_VALUE_REVERSE[row] ? CONFIG_VALUE_MAX[row] - 1 - v : v;
		}

		private void SetConfigValue(int row, int shown)
		{
			int v = CONFIG_VALUE_REVERSE[row] ? CONFIG_VALUE_MAX[row] - 1 - shown : shown;
			if(row == CONFIG_PRIORITY) {
				apdat_.sysSave_.ints[17] = v;
			}
			else if(row == CONFIG_SPEED) {
				GameForm.saveDataEx_[GameForm.SAVE_DATA_EX_GAMESPEED] = v;
			}
			else {
				int ch = row == CONFIG_BGM ? 0 : 1;
				apdat_.sysSave_.ints[row == CONFIG_BGM ? 3 : 4] = v;
				// Volume rows take effect at once as the value times 51, so 5 becomes 255; a value
				// of 0 also mutes the channel.
				SoundPlayer.GetInstance().SetVolume(ch, v * 51);
				SoundPlayer.GetInstance().SetMute(ch, v == 0);
			}
		}

		private bool UpdateConfig()
		{
			frame_++;
			int n = CONFIG_NAMES.Length;
			if(canvas_.CheckKeyRepeat(131072)) {
				select_ = (select_ + n - 1) % n;
			}
			if(canvas_.CheckKeyRepeat(524288)) {
				select_ = (select_ + 1) % n;
			}
			int v = GetConfigValue(select_);
			// The value changes by one step, clamped to 0 through max - 1 in displayed terms.
			if(canvas_.CheckKeyRepeat(65536) && v > 0) {
				SetConfigValue(select_, v - 1);
			}
			if(canvas_.CheckKeyRepeat(262144) && v < CONFIG_VALUE_MAX[select_] - 1) {
				SetConfigValue(select_, v + 1);
			}
			// Confirm and back both save the system settings and close with 0; the changes were
			// already applied while editing.
			if(canvas_.CheckKeyPulse(1048576) || apdat_.IsPushSoftLabel(1)) {
				apdat_.SaveSystem();
				result_ = 0;
				Pop();
			}
			return true;
		}

		private void DrawConfigWindow(Graphics g)
		{
			DrawNewWindow(222, 180, g, 14, 32, 211, 120, MENU_STR[MENU_CONFIG]);
			g.SetOrigin(0, boxOffY_ALL_ + 20);
			for(int i = 0; i < CONFIG_NAMES.Length; i++) {
				int y = 70 + i * 24;
				int v = GetConfigValue(i);
				// Rows with a name table show its label, and rows with an empty table show the
				// number itself.
				string val = CONFIG_VALUE_NAMES[i].Length > 0 ? CONFIG_VALUE_NAMES[i][v] : "" + v;
				g.SetColor(AppData.COLOR_TEXT_BLACK);
				int[] r = DrawCommand(g, CONFIG_NAMES[i], 30, y, 0, i == select_, 4, false);
				surface.GameView.AddTouch(g, 10, r[0], r[1], 190, r[3], 131072 | i);
				g.SetColor(AppData.COLOR_TEXT_BLACK);
				g.DrawString(val, 160, y, 2);
				if(i == select_) {
					// Arrow touch targets are added only on the selected row.
					surface.GameView.AddTouch(g, 1, 108, y - 2, 24, 18, surface.GameView.KEYID_LEFT);
					surface.GameView.AddTouch(g, 1, 190, y - 2, 24, 18, surface.GameView.KEYID_RIGHT);
				}
			}
		}

		// ---------------------------------------------------------------- アイテム合成

		private static int GetEstimateSize(int[] list)
		{
			int size = 0;
			// The list ends at the first -1 or at the array end: {5, 9, -1, -1} gives 2.
			while(size < list.Length && list[size] != -1) {
				size++;
			}
			return size;
		}

		private bool UpdateCompositionList()
		{
			frame_++;
			int[] list = CompItem.GetCompositionEstimateList();
			int size = GetEstimateSize(list);
			if(size > 0) {
				if(canvas_.CheckKeyRepeat(131072)) {
					equipSelect_ = (equipSelect_ + size - 1) % size;
				}
				if(canvas_.CheckKeyRepeat(524288)) {
					equipSelect_ = (equipSelect_ + 1) % size;
				}
				// Paging jumps to the first entry of the previous or next six-entry page. The
				// clamp and the page_ recompute keep both in range: with 8 entries, paging right
				// from page 0 sets entry 6 on page 1.
				if(canvas_.CheckKeyRepeat(65536) && page_ > 0) {
					equipSelect_ = (page_ - 1) * 6;
				}
				if(canvas_.CheckKeyRepeat(262144) && page_ < pageMaxNow_) {
					equipSelect_ = (page_ + 1) * 6;
				}
				if(equipSelect_ >= size) {
					equipSelect_ = size - 1;
				}
				page_ = equipSelect_ / 6;
				if(canvas_.CheckKeyPulse(1048576)) {
					return Push(MakeItemCompositionInfoForm(list[equipSelect_]));
				}
			}
			return UpdateBack();
		}

		// 左右で候補を替え、決定(合成する)で材料を使って合成アイテムを得る
		private bool UpdateCompositionInfo()
		{
			frame_++;
			int[] list = CompItem.GetCompositionEstimateList();
			int size = GetEstimateSize(list);
			if(size > 0) {
				if(canvas_.CheckKeyRepeat(65536)) {
					equipSelect_ = (equipSelect_ + size - 1) % size;
					// compInfoItemId_ changes only with these keys; otherwise it keeps the id the
					// form was opened with.
					compInfoItemId_ = list[equipSelect_];
				}
				if(canvas_.CheckKeyRepeat(262144)) {
					equipSelect_ = (equipSelect_ + 1) % size;
					compInfoItemId_ = list[equipSelect_];
				}
			}
			CompItem comp = AppData.GetTargetCompItem(compInfoItemId_);
			// Composing requires confirm, CheckCompositable, and a held count below buyLimit_.
			if(canvas_.CheckKeyPulse(1048576) && CheckCompositable(compInfoItemId_) && comp.buyLimit_ - GameForm.haveCompItemAll_[compInfoItemId_] > 0) {
				int[] need = comp.GetNeedItemList();
				// The need list is read as three pairs of item id and count. Pairs with a negative
				// id or a zero count are skipped, and each other count is subtracted from
				// haveItemAll_.
				for(int i = 0; i < 6; i += 2) {
					if(need[i] >= 0 && need[i + 1] > 0) {
						GameForm.haveItemAll_[need[i]] -= need[i + 1];
					}
				}
				GameForm.AddNewCompItem(compInfoItemId_);
			}
			return UpdateBack();
		}

		// ---------------------------------------------------------------- 掲示板 (依頼・投資・研究)

		// 0 依頼, 2 投資, 3 研究 (DeleteNewFlag の questKind_)
		private int BoardKind()
		{
			return type_ == TYPE_RESEARCH ? 3 : value1_ == 2 ? 2 : 0;
		}

		private Vector<BBSData> BoardList()
		{
			int k = BoardKind();
			return k == 3 ? bbsDataResearch_ : k == 2 ? bbsDataInvest_ : bbsDataQuest_;
		}

		private string BoardTitle()
		{
			int k = BoardKind();
			return k == 3 ? MENU_STR[MENU_RESEARCH] : k == 2 ? MENU_STR[MENU_INVEST] : MENU_STR[MENU_BBS];
		}

		private bool UpdateBoard()
		{
			frame_++;
			// The list is rebuilt every frame, so select_ is pulled back to 0 whenever it no
			// longer fits the list.
			OrganizeBbsData();
			Vector<BBSData> list = BoardList();
			int size = list.Size();
			if(size > 0) {
				if(select_ < 0 || select_ >= size) {
					select_ = 0;
				}
				if(canvas_.CheckKeyRepeat(131072)) {
					select_ = (select_ + size - 1) % size;
				}
				if(canvas_.CheckKeyRepeat(524288)) {
					select_ = (select_ + 1) % size;
				}
				// Keeps a six-row window around select_: at select_ 8 with scrollValue_ 0,
				// scrollValue_ becomes 3 so rows 3 to 8 show.
				if(select_ < scrollValue_) {
					scrollValue_ = select_;
				}
				if(select_ >= scrollValue_ + 6) {
					scrollValue_ = select_ - 5;
				}
				if(canvas_.CheckKeyPulse(1048576)) {
					return Push(MakeQuestDetailForm(list.ElementAt(select_), BoardKind(), select_));
				}
			}
			return UpdateBack();
		}

		// 決定: 達成できる依頼は報酬を受け取り、投資は費用を払って開発を始め、研究はメダルを払って終える
		private bool UpdateQuestDetail()
		{
			if(canvas_.CheckKeyPulse(1048576)) {
				// Only achieved quests pay out and leave the board; an unachieved quest closes
				// with nothing done.
				if(questKind_ == 0 && nowBBSData_.achieve_) {
					FinishBBSData(nowBBSData_);
					GameForm.bbsData_.RemoveElement(nowBBSData_);
				}
				else if(questKind_ == 2) {
					// For investments needAmount_ holds the target id. Money is charged only while
					// investAvailable_ for that id is below 3, and counting starts only when the
					// charge succeeds.
					int id = nowBBSData_.needAmount_;
					if(GameForm.investAvailable_[id] < 3 && apdat_.SubMoney((int)nowBBSData_.GetNeedMoneyInvest())) {
						GameForm.StartInvestDevelopCount(id);
					}
				}
				else if(questKind_ == 3 && GameForm.SubMedal(nowBBSData_.needMoney_)) {
					GameForm.researchAvailable_[nowBBSData_.needAmount_] = 2;
					GameForm.bbsData_.RemoveElement(nowBBSData_);
				}
				// The new flag is cleared on both confirm and back, even when confirm did nothing.
				DeleteNewFlag(select_, true);
				result_ = 0;
				Pop();
			}
			else if(apdat_.IsPushSoftLabel(1)) {
				DeleteNewFlag(select_, true);
				result_ = -1;
				Pop();
			}
			return true;
		}

		// ---------------------------------------------------------------- ロック解除

		private bool UpdateUnlock()
		{
			if(canvas_.CheckKeyPulse(1048576)) {
				// Requirements are consumed before the lock is cleared. When they are not met,
				// confirm still closes the form, with -1.
				if(type_ == TYPE_CHIP_UNLOCK && GameForm.CheckAchieveLockChip(nowUnlockChip_)) {
					GameForm.UseUnlockNeed(nowUnlockChip_);
					GameForm.SetLockChip(nowUnlockChip_.kind_, false);
					result_ = 0;
				}
				else if(type_ == TYPE_AREA_UNLOCK && GameForm.CheckAchieveLockArea(nowUnlockArea_)) {
					GameForm.UseUnlockNeed(nowUnlockArea_);
					GameForm.SetLockArea(nowUnlockArea_.tagId_, false);
					result_ = 0;
				}
				else {
					result_ = -1;
				}
				Pop();
				return true;
			}
			return UpdateBack();
		}

		// ---------------------------------------------------------------- チャレンジ選択

		private bool UpdateChallengeSelect()
		{
			int size = AppData.challengeData_.Length;
			if(canvas_.CheckKeyRepeat(131072)) {
				select_ = (select_ + size - 1) % size;
			}
			if(canvas_.CheckKeyRepeat(524288)) {
				select_ = (select_ + 1) % size;
			}
			if(canvas_.CheckKeyPulse(1048576)) {
				// Confirm starts the chosen challenge immediately and returns its index.
				GameForm.StartChallenge(AppData.challengeData_[select_]);
				result_ = select_;
				Pop();
				return true;
			}
			return UpdateBack();
		}

		// ---------------------------------------------------------------- コンクール選択

		// 決定で出場するコンクールと Lv を save_.ints[12], [13] に入れる (MakeConcourForm が読む)
		private bool UpdateConcourSelect()
		{
			int size = tConcSelectVec_.Size();
			// With an empty list only back works.
			if(size > 0) {
				if(canvas_.CheckKeyRepeat(131072)) {
					select_ = (select_ + size - 1) % size;
				}
				if(canvas_.CheckKeyRepeat(524288)) {
					select_ = (select_ + 1) % size;
				}
				if(canvas_.CheckKeyPulse(1048576)) {
					int[] e = tConcSelectVec_.ElementAt(select_);
					// Each entry holds an award id and a level, kept both in the temp fields and
					// in save slots 12 and 13.
					tempEntryId_ = e[0];
					tempEntryLv_ = e[1];
					apdat_.save_.ints[12] = e[0];
					apdat_.save_.ints[13] = e[1];
					result_ = select_;
					Pop();
					return true;
				}
			}
			return UpdateBack();
		}

		// ---------------------------------------------------------------- 得点・順位の演出

		// frame_ で演出を進め、終わったら決定で閉じる (得点計算の後は順位発表へ)
		private bool UpdateResultWindow()
		{
			// The animation advances by frameSkipSubForm_ per update rather than by one.
			frame_ += frameSkipSubForm_;
			if(type_ == TYPE_CONCOUR) {
				UpdateConcFukidashi();
				// 審査員の点と観客の票の合計で優勝を決める (DrawConcourStringOnly が読む)
				sum_rival_1 = rival_1_com_a + rival_1_com_b + rival_1_com_c + audienceGet1_;
				sum_rival_2 = rival_2_com_a + rival_2_com_b + rival_2_com_c + audienceGet2_;
				sum_my_shop = comPoint_A + comPoint_B + comPoint_C + audienceGetMy_;
				// Confirm is accepted only after frame 974.
				if(frame_ > 974 && canvas_.CheckKeyPulse(1048576)) {
					// 公園 (3) の優勝: コンクールの Lv が上がり、その賞 (GetTargetAward の優勝点) をもらう
					if(winnerIs_ == 3) {
						GameForm.allConcourLv_[nowEntryId]++;
						apdat_.AddMoney((int)nowConcour_.winPoint_);
					}
					// Save slot 12 is reset to -1 after the concours, whoever wins.
					apdat_.save_.ints[12] = -1;
					result_ = winnerIs_;
					Pop();
				}
				return true;
			}
			// Contest (25) waits for CONTEST_END_FRAME, and ranking (55) waits for
			// SHOOT_LIMIT_RIGHT.
			int end = type_ == 25 ? CONTEST_END_FRAME : SHOOT_LIMIT_RIGHT;
			if(frame_ >= end && canvas_.CheckKeyPulse(1048576)) {
				if(type_ == 25) {
					Push(MakeRankingForm());
				}
				else {
					int c = GameForm.contestClearCount_;
					// The best rank is kept per clear count, with a lower number replacing the
					// stored one. First place advances contestClearCount_, which stops growing at
					// 4.
					if(nowRank < GameForm.allAwardResult_[c]) {
						GameForm.allAwardResult_[c] = nowRank;
					}
					if(nowRank == 1 && c < 4) {
						GameForm.contestClearCount_++;
					}
				}
				result_ = 0;
				Pop();
			}
			return true;
		}

		// ---------------------------------------------------------------- 共通

		// 戻る(ソフトラベル1)で閉じる
		private bool UpdateBack()
		{
			if(apdat_.IsPushSoftLabel(1)) {
				result_ = -1;
				Pop();
			}
			return true;
		}

		// 決定か戻るで閉じる (動きがコードにない種類)
		// 地図へ戻る: 重なったサブフォームを全部閉じる
		private bool CloseToMap()
		{
			// Pops SubForms off the top of the stack until the top form is of another type.
			while(formMan_.GetTopForm() is SubForm) {
				formMan_.Pop();
			}
			return true;
		}

		private bool UpdateClose()
		{
			if(canvas_.CheckKeyPulse(1048576)) {
				result_ = select_;
				Pop();
				return true;
			}
			return UpdateBack();
		}
	}
}
