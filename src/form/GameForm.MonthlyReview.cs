/*
 * Runs the month-end review for GameForm, plus grid, chip, item and path helpers that share its
 * static state. SetSouhyouFirst loads four category sums. UpdateSouhyou then moves those sums into
 * running totals frame by frame, with each category starting later than the one before.
 * DrawSouhyouString shows the totals using the same delays. The monthly result screens take a
 * phase from apdat_.GetTime() divided by 3600: they fade in during phase 0, then reveal grades and
 * pay medals at fixed time thresholds, and DrawMonthlyNews fades out in phase 6. The rest looks up
 * blocks on a 60 by 60 grid of six layers, removes chips and rebuilds the maps that depend on
 * them, tracks water and item counts, animates a 100-slot item notice list and queues tiles for
 * path recalculation.
 */
using form;
using bririlin.unity.ui;
namespace form
{
	public partial class GameForm : MyFormBase
	{
	/// <summary>
	/// Advances the tally by one frame, and only while souhyouNow_ is set. SetSouhyouFirst must
	/// have filled the remaining amounts and per-frame steps first. Each category moves its step
	/// from the remaining amount into its total and into AddChParam, using column 0 to 3 for sport,
	/// nature, fun and comfort.
	/// </summary>
	public void  UpdateSouhyou ()
	{
		if (!souhyouNow_) {
			return;
		}
		drawSouhyouFrame_++;
		bool sportOk = false;
		bool natureOk = false;
		bool funOk = false;
		bool comfortOk = false;
		int spa = ADD_TIME;
		// Each flag stays true while its category is still waiting. Category n starts after frame
		// 40 + n * ADD_TIME. For example, if ADD_TIME were 30, nature would wait through frame 70
		// and first add on frame 71.
		if (drawSouhyouFrame_ <= 40 + (spa * 0)) {
			sportOk = true;
		}
		if (drawSouhyouFrame_ <= 40 + (spa * 1)) {
			natureOk = true;
		}
		if (drawSouhyouFrame_ <= 40 + (spa * 2)) {
			funOk = true;
		}
		if (drawSouhyouFrame_ <= 40 + (spa * 3)) {
			comfortOk = true;
		}
		if (nowAddSportAll_ > 0 && (!sportOk)) {
			// Clamping the step to what remains stops the last frame from overshooting. With 7
			// left and a step of 5, the first frame leaves 2; the step then drops to 2 and the
			// remainder reaches exactly 0.
			if (nowAddSportAllPerFrame_ > nowAddSportAll_) {
				nowAddSportAllPerFrame_ = nowAddSportAll_;
			}
			nowAddSportAll_ -= nowAddSportAllPerFrame_;
			sportAll += nowAddSportAllPerFrame_;
			
			AddChParam(nowSouhyouType_, 0, nowAddSportAllPerFrame_);
		}
		if (nowAddNatureAll_ > 0 && (!natureOk)) {
			if (nowAddNatureAllPerFrame_ > nowAddNatureAll_) {
				nowAddNatureAllPerFrame_ = nowAddNatureAll_;
			}
			nowAddNatureAll_ -= nowAddNatureAllPerFrame_;
			natureAll += nowAddNatureAllPerFrame_;
			AddChParam(nowSouhyouType_, 1, nowAddNatureAllPerFrame_);
		}
		if (nowAddFunAll_ > 0 && (!funOk)) {
			if (nowAddFunAllPerFrame_ > nowAddFunAll_) {
				nowAddFunAllPerFrame_ = nowAddFunAll_;
			}
			nowAddFunAll_ -= nowAddFunAllPerFrame_;
			funAll += nowAddFunAllPerFrame_;
			AddChParam(nowSouhyouType_, 2, nowAddFunAllPerFrame_);
		}
		if (nowAddComfortAll_ > 0 && (!comfortOk)) {
			if (nowAddComfortAllPerFrame_ > nowAddComfortAll_) {
				nowAddComfortAllPerFrame_ = nowAddComfortAll_;
			}
			nowAddComfortAll_ -= nowAddComfortAllPerFrame_;
			comfortAll += nowAddComfortAllPerFrame_;
			AddChParam(nowSouhyouType_, 3, nowAddComfortAllPerFrame_);
		}
		// month_now counts whole 3600-unit periods of game time. souhyouEndFrame_ grows only on
		// frames where month_now is 7 or 8.
		int now_time = apdat_.GetTime();
		int month_now = now_time / 3600;
		int COUNT_TIME = 0;
		int COUNT_TIME2 = 8;
		if (month_now >= COUNT_TIME2 - 1 && month_now <= COUNT_TIME2) {
			souhyouEndFrame_++;
		}
		// The countdown stops at zero and never goes negative.
		if (drawSouhyouHanabiFrame_ > 0) {
			drawSouhyouHanabiFrame_--;
		}
	}
	/// <summary>
	/// Resets the four totals and loads the amounts to hand out from the block sums, after
	/// MakeVariousMapAll has run. Each per-frame step is the sum divided by ADD_TIME with the
	/// remainder dropped. A sum of 250 with an ADD_TIME of 100 gives a step of 2, so the drain
	/// takes 125 frames, not 100.
	/// </summary>
	public void  SetSouhyouFirst ()
	{
		MakeVariousMapAll ();
		sportAll = 0;
		natureAll = 0;
		funAll = 0;
		comfortAll = 0;
		nowAddSportAll_ = GetAllBlockSportSum ();
		nowAddNatureAll_ = GetAllBlockNatureSum ();
		nowAddFunAll_ = GetAllBlockFunSum ();
		nowAddComfortAll_ = GetAllBlockComfortSum ();
		nowAddSportAllPerFrame_ = nowAddSportAll_ / ADD_TIME;
		nowAddNatureAllPerFrame_ = nowAddNatureAll_ / ADD_TIME;
		nowAddFunAllPerFrame_ = nowAddFunAll_ / ADD_TIME;
		nowAddComfortAllPerFrame_ = nowAddComfortAll_ / ADD_TIME;
		// A sum smaller than ADD_TIME gives a step of 0, which would never drain, so the step is
		// raised to 1. A sum of 5 then takes 5 frames. A sum of 0 moves nothing, because
		// UpdateSouhyou requires a positive remainder.
		if (nowAddSportAllPerFrame_ <= 0) {
			nowAddSportAllPerFrame_ = 1;
		}
		if (nowAddNatureAllPerFrame_ <= 0) {
			nowAddNatureAllPerFrame_ = 1;
		}
		if (nowAddFunAllPerFrame_ <= 0) {
			nowAddFunAllPerFrame_ = 1;
		}
		if (nowAddComfortAllPerFrame_ <= 0) {
			nowAddComfortAllPerFrame_ = 1;
		}
	}
	/// <summary>
	/// Recomputes the same delay flags as UpdateSouhyou, so a category's total appears only once
	/// its tally has started. Labels, totals, requirement icons and requirement numbers are laid
	/// out in four columns.
	/// </summary>
	public void  DrawSouhyouString (Graphics g, int offY)
	{
		int now_time = apdat_.GetTime ();
		int add_time = 0;
		int add_time2 = 0;
		int noses_time = 0;
		bool sportOk = false;
		bool natureOk = false;
		bool funOk = false;
		bool comfortOk = false;
		int spa = ADD_TIME;
		if (drawSouhyouFrame_ <= 40 + (spa * 0)) {
			sportOk = true;
		}
		if (drawSouhyouFrame_ <= 40 + (spa * 1)) {
			natureOk = true;
		}
		if (drawSouhyouFrame_ <= 40 + (spa * 2)) {
			funOk = true;
		}
		if (drawSouhyouFrame_ <= 40 + (spa * 3)) {
			comfortOk = true;
		}
		// 上情報
		int drawY = view_.GetGameHeight () - offY - SAVE_DATA_EX_SUMMON_ANIMAL_SELECT;
		// Column n sits n * off_x to the right: labels at x 62, numbers at x 67 and icons at x 40,
		// each plus that offset.
		int off_x = BOTTOM_INFO_OFF_ZURE_Y;
		g.SetColor (CHALLENGE_STOP_HOUR, CHALLENGE_STOP_HOUR, CHALLENGE_STOP_HOUR);
		g.DrawString (STATUS_NAME_1, 62 + off_x * 0, drawY + CHALLENGE_STOP_HOUR, 1);
		g.DrawString ("自然", 62 + off_x * 1, drawY + CHALLENGE_STOP_HOUR, 1);
		g.DrawString ("娯楽", 62 + off_x * 2, drawY + CHALLENGE_STOP_HOUR, 1);
		g.DrawString ("快適", 62 + off_x * 3, drawY + CHALLENGE_STOP_HOUR, 1);
		// These are the running totals that UpdateSouhyou raises each frame, so the shown numbers
		// count up.
		int ssa = sportAll;
		int nsa = natureAll;
		int fsa = funAll;
		int csa = comfortAll;
		if (!sportOk) {
			apdat_.DrawNumImage (g, 47, ssa, 67 + off_x * 0, drawY + 41, 2);
		}
		if (!natureOk) {
			apdat_.DrawNumImage (g, 47, nsa, 67 + off_x * 1, drawY + 41, 2);
		}
		if (!funOk) {
			apdat_.DrawNumImage (g, 47, fsa, 67 + off_x * 2, drawY + 41, 2);
		}
		if (!comfortOk) {
			apdat_.DrawNumImage (g, 47, csa, 67 + off_x * 3, drawY + 41, 2);
		}
		// 所要アイコン
		int s1 = chNeedExpRest_ [nowSouhyouType_] [0];
		int s2 = chNeedExpRest_ [nowSouhyouType_] [1];
		int s3 = chNeedExpRest_ [nowSouhyouType_] [2];
		int s4 = chNeedExpRest_ [nowSouhyouType_] [3];
		int s1_ = 0;
		int s2_ = 0;
		int s3_ = 0;
		int s4_ = 0;
		if (s1 != 0) {
			s1_ = 1;
		} else {
			s1_ = 0;
		}
		if (s2 != 0) {
			s2_ = 1;
		} else {
			s2_ = 0;
		}
		if (s3 != 0) {
			s3_ = 1;
		} else {
			s3_ = 0;
		}
		if (s4 != 0) {
			s4_ = 1;
		} else {
			s4_ = 0;
		}
		apdat_.resGame_.DrawSeb (g, 40 + off_x * 0, drawY + 58, 54, s1_);
		apdat_.resGame_.DrawSeb (g, 40 + off_x * 1, drawY + 58, 54, s2_);
		apdat_.resGame_.DrawSeb (g, 40 + off_x * 2, drawY + 58, 54, s3_);
		apdat_.resGame_.DrawSeb (g, 40 + off_x * 3, drawY + 58, 54, s4_);
		apdat_.DrawNumImage (g, 47, s1, 67 + off_x * 0, drawY + 63, 2);
		apdat_.DrawNumImage (g, 47, s2, 67 + off_x * 1, drawY + 63, 2);
		apdat_.DrawNumImage (g, 47, s3, 67 + off_x * 2, drawY + 63, 2);
		apdat_.DrawNumImage (g, 47, s4, 67 + off_x * 3, drawY + 63, 2);
		string name_str = string.Empty;
		// Only types 0 to 2 have a name; any other type draws an empty label.
		switch (nowSouhyouType_) {
		case 0:
			name_str = "運動系";
			break;
		case 1:
			name_str = "自然系";
			break;
		case 2:
			name_str = "児童系";
			break;
		}
		g.SetColor (CONTEST_NEW_ALL, CONTEST_NEW_ALL, CONTEST_NEW_ALL);
		g.DrawString (name_str, 3, drawY + CHALLENGE_STOP_HOUR);
		// challengeLevel_ is displayed one higher than the stored value, so a stored 0 shows as 1.
		int ccc = challengeLevel_ [nowSouhyouType_] + 1;
		apdat_.DrawNumImage (g, BOTTOM_INFO_OFF_ZURE_Y, ccc, 27, drawY + 39, 2);
		return;
	}

	/// <summary>
	/// 月次記録情報の描画
	/// </summary>
	public void  DrawMonthlyNewsOnlyString (Graphics g, bool black)
	{
		// 講評中
		int now_time = apdat_.GetTime ();
		// Text is drawn only while month_now is 0 to 6. Phase 0 fades in, phases 1 to 5 draw at
		// full strength and phase 6 draws nothing. Outside that range, monthNewsFrame_ is reset to
		// 0.
		int month_now = now_time / 3600;
		int COUNT_TIME = 0;
		int COUNT_TIME2 = 6;
		if (month_now >= COUNT_TIME && month_now <= COUNT_TIME2) {
			int or_X = g.GetOriginX ();
			int or_Y = g.GetOriginY ();
			// Centres a 240-high panel vertically. The caller's origin is saved here and restored
			// after drawing.
			int start_y = (view_.GetGameHeight () - 240) / 2 - 10 + CHALLENGE_STOP_HOUR;
			g.SetOrigin (0, 0 - 5 + start_y + 5);
			if (month_now == COUNT_TIME) {
				// The fade amount grows with the time elapsed in the phase, is doubled and is
				// capped at CONTEST_NEW_ALL. With 1800 elapsed and a NEED_FEE_4 of 3600, it gives
				// 63, doubled to 126.
				int rui = (now_time - (3600 * COUNT_TIME)) * 127 / NEED_FEE_4;
				rui *= 2;
				if (rui > CONTEST_NEW_ALL) {
					rui = CONTEST_NEW_ALL;
				}
				// outを0にしていないといけない
				g.SetRenderMode (1, rui, CONTEST_NEW_ALL - rui);
				int colr1 = CHALLENGE_STOP_HOUR;
				int colr2 = CHALLENGE_STOP_HOUR;
				int colr3 = CHALLENGE_STOP_HOUR;
				// When black is set, the numbers are drawn in a fixed grey instead of
				// CHALLENGE_STOP_HOUR; the fading phase uses a darker grey than the steady phases.
				if (black) {
					colr1 = 130;
					colr2 = 130;
					colr3 = 130;
				}
				DrawMonthlyNewsOnlyString (g, colr1, colr2, colr3);
				g.SetRenderMode (0, CONTEST_NEW_ALL, 0);
			} else if (month_now != COUNT_TIME2) {
				int colr1 = CHALLENGE_STOP_HOUR;
				int colr2 = CHALLENGE_STOP_HOUR;
				int colr3 = CHALLENGE_STOP_HOUR;
				if (black) {
					colr1 = 180;
					colr2 = 180;
					colr3 = 180;
				}
				DrawMonthlyNewsOnlyString (g, colr1, colr2, colr3);
				g.SetRenderMode (0, CONTEST_NEW_ALL, 0);
			}
			g.SetOrigin (or_X, or_Y);
		} else {
			monthNewsFrame_ = 0;
		}
	}
	// 結果の表示
	public void  DrawMonthlyNewsOnlyString (Graphics g, int col_r, int col_g, int col_b)
	{
		// Labels are drawn in a fixed colour and the values in the caller's colour. The values are
		// clipped to a band starting at y 72 whose height is now_time / 150. At time 3000 the band
		// ends at y 92, just above the first number row at 93, so the rows appear top first as
		// time grows.
		SetSoftLabel (0, 0);
		int now_time = apdat_.GetTime ();
		int satisfy = GetMonthSatisfy ();
		int heal = GetMonthHeal ();
		int income = GetMonthIncome ();
		g.SetColor (11, 61, BOTTOM_INFO_OFF_ZURE_Y);
		g.DrawString ("お客満足Ｐ", 59f, 91f, 1);
		g.DrawString ("お客癒しＰ", 59f, 110f, 1);
		g.DrawString ("今月収入", 59f, 129f, 1);
		g.SetColor (col_r, col_g, col_b);
		g.SetClip (0, 72, 240, now_time / 150);
		apdat_.DrawNumImage (g, 106, satisfy, 167, 93, 4);
		apdat_.DrawNumImage (g, 106, heal, 167, 112, 4);
		main.AppData.DrawNumMoneyCommaImage (g, apdat_.resCom_, 86, int.MaxValue, income, int.MaxValue, 167, 131, 0, 4);
		g.ClearClip ();
	}
	// 普段表示
	public void  DrawMonthlyInfo (Graphics g)
	{
		int satisfy = GetMonthSatisfy ();
		int heal = GetMonthHeal ();
		int income = GetMonthIncome ();
		apdat_.DrawNumImage (g, 29, satisfy, 2, CANT_PASS_WATER_AMOUNT);
		apdat_.DrawNumImage (g, 29, heal, 2, 70);
		apdat_.DrawNumImage (g, 29, income, 2, 90);
	}
	public void  DrawMonthlyNews3 (Graphics g)
	{
		DrawMonthlyNews3 (g, true, false);
	}
	/// <summary>
	/// Centres the panel across a 240-wide area from the width of image 48; a width of 200 gives an
	/// x of 26. The month shown is the stored month, because it is raised by one and then lowered
	/// by one; a stored 0 is shown as 12.
	/// </summary>
	public void  DrawMonthlyNews3 (Graphics g, bool drawString, bool black)
	{
		int calc_x = apdat_.resCom_.img [48].GetWidth ();
		int off_x = (240 - calc_x) / 2 + 6;
		apdat_.resCom_.DrawSeb (g, off_x, 65, CANT_PASS_WATER_AMOUNT);
		int month = apdat_.save_.ints [1];
		int year = apdat_.save_.ints [0];
		int now_time = apdat_.GetTime ();
		int satisfy = GetMonthSatisfy ();
		int heal = GetMonthHeal ();
		int income = GetMonthIncome ();
		int grade1 = GetCheckMonthlySatisfyGrade (satisfy);
		int grade2 = GetCheckMonthlyHealGrade (heal);
		int grade3 = GetCheckMonthlyIncomeGrade (income);
		int grade4 = GetCheckMonthlyTotalGrade (grade1 + grade2 + grade3);
		int year2 = apdat_.save_.ints [0] + 1;
		int month2 = apdat_.save_.ints [1] + 1;
		month2--;
		if (month2 <= 0) {
			month2 = 12;
			year2--;
		}
		apdat_.DrawNumImage (g, BOTTOM_INFO_OFF_ZURE_Y, month2, 95, 72, 4);
		int time = apdat_.GetTime ();
		int month_now = time / 3600;

		int COUNT_TIME = 0;
		int COUNT_TIME2 = 5;
		bool black_delible = false;
		// Outside phases 0 to 5, black_delible hides the grades, the rank and the medal payout.
		if (month_now >= COUNT_TIME && month_now <= COUNT_TIME2) {
			
		} else {
			black_delible = true;
		}
		// The grades appear one after another at times 5600, 8400 and 11200, and the total grade
		// appears at 13700. Ranking and medals follow at 15000.
		if (now_time >= 5600 && (!black_delible)) {
			// 等級
			apdat_.resCom_.DrawSeb (g, 184f, 92f, 31, grade1);
		}
		if (now_time >= 8400 && (!black_delible)) {
			apdat_.resCom_.DrawSeb (g, 184f, 111f, 31, grade2);
		}
		if (now_time >= 11200 && (!black_delible)) {
			apdat_.resCom_.DrawSeb (g, 184f, 130f, 31, grade3);
		}
		if ((now_time >= 13700) && (!black_delible)) {
			apdat_.resCom_.DrawSeb (g, 116f, 151f, 31, grade4);
		}
		if ((now_time >= 15000) && (!black_delible)) {
			// The save slot works as a one-shot state across frames. -1 means not yet graded, so
			// the high scores are raised and grade4 + 2 is stored. Any value of 1 or more is then
			// paid through AddMedal with a sound and an explosion, and reset to 0. Repeated draws
			// therefore pay only once. A grade4 of 3 pays 5.
			if (apdat_.save_.ints [SAVE_DATA_EX_SUMMON_ANIMAL_SELECT] == -1) {
				if (souhyouHighScoreSatisfy_ < grade1) {
					souhyouHighScoreSatisfy_ = grade1;
				}
				if (souhyouHighScoreHeal_ < grade2) {
					souhyouHighScoreHeal_ = grade2;
				}
				if (souhyouHighScoreIncome_ < grade3) {
					souhyouHighScoreIncome_ = grade3;
				}
				if (souhyouRankHighScore_ < grade4) {
					souhyouRankHighScore_ = grade4;
				}
				int add_medal = grade4 + 2;
				apdat_.save_.ints [SAVE_DATA_EX_SUMMON_ANIMAL_SELECT] = add_medal;
			}
			if (apdat_.save_.ints [SAVE_DATA_EX_SUMMON_ANIMAL_SELECT] >= 1) {
				apdat_.PlaySe (SAVE_DATA_EX_15);
				AddMedal (apdat_.save_.ints [SAVE_DATA_EX_SUMMON_ANIMAL_SELECT]);
				drawExplodeFrame_ = 1;
				apdat_.save_.ints [SAVE_DATA_EX_SUMMON_ANIMAL_SELECT] = 0;
			}
			// The rank number on screen uses the same grade4 + 2 value as the medal count.
			int order_num = grade4 + 2;
			// 順位
			apdat_.resGame_.DrawSeb (g, 148F, 149F, 92, 0);
			apdat_.resCom_.DrawSeb (g, 167F, 152F, 29, 11);
			apdat_.DrawNumImage (g, 29, order_num, 192, 152, 4);
			// The explosion advances one frame per draw until it reaches
			// SAVE_DATA_EX_SUMMON_ANIMAL_SELECT. The sprite index is (frame / 3) % 5, so frame 7
			// shows sprite 2.
			if (drawExplodeFrame_ > 0)
			{
				if (drawExplodeFrame_ < SAVE_DATA_EX_SUMMON_ANIMAL_SELECT) {
					drawExplodeFrame_++;
					apdat_.resEffect_.DrawSeb (g, 166f, 156f, 3, (drawExplodeFrame_ / 3) % 5);
				}
			}
		}
		
	}
	// フル表示
	public void  DrawMonthlyNews (Graphics g, bool black)
	{
		// 講評中
		int now_time = apdat_.GetTime ();
		// Sets showSouhyou_ only for phases 0 to 6. Phase 0 fades the panel in and phase 6 fades
		// it out by swapping the two blend weights. Phases 1 to 5 draw it without blending.
		int month_now = now_time / 3600;
		int COUNT_TIME = 0;
		int COUNT_TIME2 = 6;
		showSouhyou_ = false;
		if (month_now >= COUNT_TIME && month_now <= COUNT_TIME2) {
			showSouhyou_ = true;
			int or_X = g.GetOriginX ();
			int or_Y = g.GetOriginY ();
			int start_y = (view_.GetGameHeight () - 240) / 2 - 10 + CHALLENGE_STOP_HOUR;
			g.SetOrigin (0, 0 - 5 + start_y + 5);
			if (month_now == COUNT_TIME) {
				int rui = (now_time - (3600 * COUNT_TIME)) * 127 / NEED_FEE_4;
				rui *= 2;
				if (rui > CONTEST_NEW_ALL) {
					rui = CONTEST_NEW_ALL;
				}

				// outを0にしていないといけない
				g.SetRenderMode (1, rui, CONTEST_NEW_ALL - rui);
				DrawMonthlyNews3 (g, false, black);
				g.SetRenderMode (0, CONTEST_NEW_ALL, 0);
			} else if (month_now == COUNT_TIME2) {
				// In phase 6 the weight grows as the phase elapses but is applied as
				// CONTEST_NEW_ALL - rui, so the panel fades away.
				int rui = (now_time - (3600 * COUNT_TIME2)) * 127 / NEED_FEE_4;
				rui *= 2;
				if (rui > CONTEST_NEW_ALL) {
					rui = CONTEST_NEW_ALL;
				}
				g.SetRenderMode (1, CONTEST_NEW_ALL - rui, rui);
				DrawMonthlyNews3 (g, false, black);
				g.SetRenderMode (0, CONTEST_NEW_ALL, 0);
			} else {
				DrawMonthlyNews3 (g, true, black);
			}
			g.SetOrigin (or_X, or_Y);
		} else {
			monthNewsFrame_ = 0;
		}
	}

	public static double GetCulcPosPrecisionDepth (double x, double y)
	{
		double rtn = 0;
		return rtn;
	}

	/// <summary>
	/// Returns the block on the layer GetPosDepth reports for the column. It returns null off the
	/// 60 by 60 grid.
	/// </summary>
	public static data.Block GetBlockPos (int x, int y)
	{
		if (x < 0 || x >= 60 || y < 0 || y >= 60) {
			return null;
		}
		int z = GetPosDepth (x, y);
		// An empty column has depth 6 (no layer): no block.
		data.Block bl = z < 6 ? (data.Block)allBlock_[x][y][z] : null;
		return bl;
	}

	/// <summary>
	/// Unlike GetBlockPos, this ignores the depth map and scans layers 0 to 5, returning the first
	/// non-null block. It returns null when every layer is empty.
	/// </summary>
	public static data.Block GetBlockPos2 (int x, int y)
	{
		if (x < 0 || x >= 60 || y < 0 || y >= 60) {
			return null;
		}
		data.Block bl = null;
		for (int i = 0; i < 6; i++) {
			bl = allBlock_[x][y][i];
			if (bl != null) {
				break;
			}
		}
		return bl;
	}

	/// <summary>
	/// Only x and y are range-checked. Callers must pass a depth within the layer array, or the
	/// index throws.
	/// </summary>
	public static data.Block GetBlockPosSameHeight (int depth, int x, int y)
	{
		if (x < 0 || x >= 60 || y < 0 || y >= 60) {
			return null;
		}
		int z = depth;
		data.Block bl = allBlock_[x][y][z];
		return bl;
	}

	public static void  DobokuGatya ()
	{
	}

	/// <summary>
	/// Places at most one egg at a time. While none exists, each call counts generateEggPoint_
	/// down. When the count reaches 0, a tool is added one layer above the column's depth and the
	/// count is reset to 200, so the next egg needs 200 further calls.
	/// </summary>
	public void  GenerateEgg (int x, int y)
	{
		if (allEgg_ >= 1) {
			return;
		}
		generateEggPoint_--;
		if (generateEggPoint_ > 0) {
			return;
		}
		int z = GetPosDepth (x, y) - 1;
		dangeonTools_.AddElement (new data.DangeonTool (0, x, y, z, 0, (data.Chip)null));
		allEgg_++;
		generateEggPoint_ = 200;
	}

	// チャレンジ採掘出始めが入手出来ない（設計ミスという事にして）ので
	// ここにステージ開始時のダンジョンツール配置場面（最初に掘った箇所）
	public void  GenerateChallengeEgg (int x, int y)
	{
		// Unlike GenerateEgg, this has no limit or countdown, and it passes -1 where GenerateEgg
		// passes 0.
		int z = GetPosDepth (x, y) - 1;
		dangeonTools_.AddElement (new data.DangeonTool (0, x, y, z, -1, (data.Chip)null));
		allEgg_++;
	}

	/// <summary>
	/// Returns the first tool in list order whose kind_ is 0, or null if there is none.
	/// </summary>
	public static data.DangeonTool GetChallengeEgg ()
	{
		for (int i = 0; i < dangeonTools_.Size (); i++) {
			data.DangeonTool dt = dangeonTools_.ElementAt (i);
			if (dt.kind_ == 0) {
				return dt;
			}
		}
		return null;
	}
		
	// 水採集
	public void  AddHaveWater (int add)
	{
		haveWaterAmount_ += add;
	}

	/// <summary>
	/// Subtracts only when enough water is held. With 5 held, a request for 7 returns false and
	/// leaves 5.
	/// </summary>
	public bool  SubHaveWaterAmount (int sub)
	{
		if (sub <= haveWaterAmount_) {
			haveWaterAmount_ -= sub;
			return true;
		}
		return false;
	}

	public int  GetHaveWaterAmount ()
	{
		return haveWaterAmount_;
	}

	public void  DrawHaveWaterAmount (Graphics g, int x, int y)
	{
		apdat_.DrawNumImage (g, 10, GetHaveWaterAmount (), x, y);
	}

	public void  DrawNeedHaveWater (Graphics g, int x, int y)
	{
		apdat_.DrawNumImage (g, 10, needHaveWater_, x, y);
	}

	public static void  RemoveChip (data.Chip c)
	{
		RemoveChip (c, true);
	}

	/// <summary>
	/// Handles unopened and opened tiles differently. An unopened tile has its block crashed and
	/// its map cell opened, and drops four items unless the block held a buried item. On an opened
	/// tile, the chip at that position is removed and the maps, fees and area values are rebuilt.
	/// Three protected kinds are left untouched.
	/// </summary>
	public static void  RemoveChip (data.Chip c, bool culcSpot)
	{
		if (c == null) {
			return;
		}
		if (!GetOpenMap ((int)c.x_, (int)c.y_)) {
			existChipAmount_ [c.kind_] = existChipAmount_ [c.kind_] + 1;
			data.Block bl = GetBlockPos ((int)c.x_, (int)c.y_);
			bool bury = false;
			if (bl != null) {
				bl.Crash (bl, true, false);
				if (bl.buryItem_ != null) {
					bury = true;
				}
			}
			SetOpenMap ((int)c.x_, (int)c.y_);
			int zupos = (int)c.z_;
			// Cached ids are reset for the chip's layer and the layers next to it. Layer 0 has no
			// layer below it, and 6 is treated as having none above.
			ResetStaticId (zupos);
			if (zupos != 0) {
				ResetStaticId (zupos - 1);
			}
			if (zupos != 6) {
				ResetStaticId (zupos + 1);
			}
			ResetOffscreenId (8, 7);
			if (!bury) {
				int itemKind = 6;
				int posX = (int)c.x_;
				int posY = (int)c.y_;
				int posZ = GetPosDepth (posX, posY);
				// The four items are placed at the column's depth read after the block was crashed
				// and the cell opened.
				for (int i = 0; i < 4; i++) {
					dangeonItems_.AddElement (new data.Item (itemKind, posX, posY, posZ, true));
				}
			}
			main.AppData.GetInstance ().PlaySe (9);
		} else {
			// もう掘った後のチップはそのまま壊さない
			if (c.kind_ == SAVE_DATA_EX_19 || c.kind_ == SAVE_DATA_EX_15|| c.kind_ == SAVE_DATA_EX_16) {
				return;
			}
			if (c != null) {
				CulcGatherMap ();
				// 温泉以外なら
				if (c.kind_ != 20) {
					// 開いた箇所にあるチップを開ける可能性マップに変更
					SetCanSetChipTrue (c);
					InitWoodMap ((int)c.x_, (int)c.y_);
					// その箇所にあるチップを配列から消す
					for (int j = 0; j < allChips_.Size(); j++) {
						if ((int)allChips_.ElementAt (j).x_ == (int)c.x_ && (int)allChips_.ElementAt (j).y_ == (int)c.y_) {
							// While a replacement is in progress, the chip does not burst its
							// items and is not returned to the held chips.
							if (!IsReplaceNow ()) {
								allChips_.ElementAt (j).BurstItem ();
							}
							int      kd = allChips_.ElementAt (j).kind_;
							data.Chip chip = allChips_.ElementAt (j);
							if (!IsReplaceNow ()) {
								AddHaveChip2 (kd);
							}
							existChipAmount_ [kd] = existChipAmount_ [kd] - 1;
							if (chip.IsLight ()) {
								brightMap_ [(int)c.x_] [(int)c.y_] = 0;
							}
							SubAllSightSum (chip.upHuddenSight_);
							AddUpdateDijkstraMapList (chip);
							// The area id is read before the chip leaves the list and the maps are
							// rebuilt. This lets the old area's spots be rechecked, plus the
							// target block's area when a replacement touches a different one.
							int    areaId = areaProductIdMap_ [(int)c.x_] [(int)c.y_];							
							allChips_.RemoveElementAt (j);
							MakeVariousMapAll ();
							CulcDiscoverUp ();
							CulcQualityUp ();
							MakeTresureMap ();
							if (culcSpot) {								
								CheckAreaChipSpot (areaId);
								if (IsReplaceNow() && targetBlock_ != null) {
									int      nA = (int)targetBlock_.x_;
									int      nB = (int)targetBlock_.y_;
									int  areaId2 = GetAreaProductId (nA, nB);
									if (areaId2 != areaId) {
										CheckAreaChipSpot (areaId2);
									}
								}
							}
							// The chip's entrance fee is subtracted. For chips without setFirst_,
							// 10 is added to the fee when the block-completion bonus is shown and
							// passes for the block beneath.
							int ee = c.GetEntranceFee();
							// 最初のチップの費用はプラスしない
							if (!c.setFirst_) {
								data.Block block = GetBlockPos ((int)c.x_, (int)c.y_);
								if (block != null) {
									if (c.blockCompShow_ && c.CheckBlockCompUp(block)) {
										ee += 10;
									}
								}
							}
							SubEntranceFee (ee);
							main.AppData.GetInstance ().PlaySe (9);
							break;
						}
					}
				}
			}
			// Area values and offscreen ids are recomputed for every opened, unprotected chip,
			// including kind 20, which skips the removal itself.
			CulcAllAreaParam ();
			ResetOffscreenId (8, 6);
		}
	}
	// 採掘すると出る消費GPの表示
	public void  DrawChipDigCost (Graphics g)
	{
		// Draws only for a touched chip whose tile is already open, offset 12 right and 8 down
		// from its quarter position.
		if (touchChip_ == null) {
			return;
		}
		int x = touchChip_.GetQuaX ();
		int y = touchChip_.GetQuaY ();
		if (!GetOpenMap ((int)touchChip_.x_, (int)touchChip_.y_)) {
			return;
		}
		DrawChipDigCost (g, x + 12, y + 8);
	}

	/// <summary>当たり判定で間接的に描画</summary>
	public void  DrawChipDigCost (Graphics g, int x, int y)
	{
		// Draws only while buildSelect_ is 0. The position is converted to screen space with the
		// camera. A cost above the current dig power switches to number image set 84 and sets
		// cantSelectCursor_. A cost below 1 draws nothing.
		if (buildSelect_ != 0) {
			return;
		}
		if (touchChip_ == null) {
			return;
		}
		int needValue = touchChip_.digCost_;
		int drawX = (int)(x - camX_);
		int drawY = (int)(y - camY_);
		int digPower = GetDigPower ();
		int cose = 29;
		if (needValue > digPower) {
			cose = 84;
			cantSelectCursor_ = true;
		}
		int zoomWaku = 0;
		if (needValue >= 10000) {
			zoomWaku = SAVE_DATA_EX_16;
		} else if (needValue >= FEVER_TIME_MAX) {
			zoomWaku = 12;
		} else if (needValue >= 100) {
			zoomWaku = 8;
		} else if (needValue >= 10) {
			zoomWaku = 4;
		} else if (needValue >= 0) {
			zoomWaku = 0;
		}
		if (needValue >= 1) {
			apdat_.resGame_.DrawSeb (g, drawX - 5, drawY - DIG_DRAW_Y, 38, 0);
			apdat_.DrawNumImage (g, cose, needValue, drawX + 2, drawY - SAVE_DATA_EX_19, 2);
		}
	}
	// ターン変更ボタンの描画
	public static void  DrawControlTimeButton (Graphics g)
	{
		// State 0 draws a still image and state 1 cycles three frames, each held for 5 ticks, so a
		// frame_ of 12 shows frame 2. A 40 by 20 touch area is registered with a code that depends
		// on the state. Other states draw and register nothing.
		int buttonX = 183;
		int buttonY = 56;
		int headacheX = 40;
		int headacheY = 20;
		if (timeControl_ == 0) {
			main.AppData.GetInstance ().resGame_.DrawSeb (g, buttonX, buttonY, 27, 0);
		} else if (timeControl_ == 1) {
			int rensyu = (frame_ / 5) % 3;
			main.AppData.GetInstance ().resGame_.DrawSeb (g, buttonX - 2, buttonY - 2, 28, rensyu);
		}
		if (timeControl_ == 0) {
			surface.GameView.AddTouch (g, 5, buttonX, buttonY, headacheX, headacheY, 1048577);
		} else if (timeControl_ == 1) {
			surface.GameView.AddTouch (g, 5, buttonX, buttonY, headacheX, headacheY, 1048576);
		}
	}

	public static void  AddNewMoveItem (int id)
	{
		AddNewMoveItem (id, 1);
	}

	/// <summary>
	/// Counts are capped at 999, so 995 plus 10 stores 999.
	/// </summary>
	public static void  AddNewMoveItem (int id, int amount)
	{
		haveItemAll_ [id] = haveItemAll_ [id] + amount;
		if (haveItemAll_ [id] > 999) {
			haveItemAll_ [id] = 999;
		}
	}

	public static void  SubNewMoveItem (int id)
	{
		SubNewMoveItem (id, 1);
	}

	/// <summary>
	/// Subtracts one per loop pass. An amount of zero or less changes nothing.
	/// </summary>
	public static void  SubNewMoveItem (int id, int amount)
	{
		for (int i = 0; i < amount; i++) {
			haveItemAll_ [id] = haveItemAll_ [id] - 1;
		}
	}

	/// <summary>
	/// Skips drawing while a challenge egg or seedling is being placed. Otherwise it draws only
	/// when this form is on top and buildSelect_ is -2. The popup is raised by 60 when the bottom
	/// info bar is shown for a touched chip or block. That lift is skipped for target kind 46, for
	/// camera-only scrolling or when popups are off.
	/// </summary>
	public void DrawPopup(Graphics g)
	{
		if (nowSetChallengeEgg_ || nowSetChallengeNaegi_) {
			return;
		}
		// ポップアップ表示
		if (formMan_.GetTopForm () == this && buildSelect_ == -2) {
			int down_plus = view_.GetGameHeight ();
			bool skip_show = false;
			if (targetBlock_ != null) {
				if (targetBlock_.kind_ == 46) {
					skip_show = true;
				}
			}
			if (!skip_show && (!IsCameraScrollOnly ()) && showInfoPopup_ > 0) {
				if (touchChip_ != null || targetBlock_ != null) {
					if (bottomInfoShow_) {
						down_plus = down_plus - 60;
					}
				}
			}
			down_plus += GetBottomHumanInfoOffY ();
			apdat_.DrawPopupBuffer (g, 0, down_plus);
			g.PopClip ();
			g.ClearClip ();
			
		}
	}
	// アイテムのお知らせクリアー
	public void  InitItemInfoListAll ()
	{
		// Each of the 100 slots holds kind, x, y and frame, and a kind of -1 marks the slot as
		// empty.
		infoItemListSize_ = 0;
		for (int i = 0; i < 100; i++) {
			infoItemList_[i][0] = -1;
		}
	}

	/// <summary>
	/// Empties the slot and shifts every later slot down by one, so filled entries stay packed at
	/// the front.
	/// </summary>
	public void  SubItemInfoList (int index)
	{
		for (int i = 0; i < 100; i++) {
			if (i == index) {
				infoItemList_[i][0] = -1;
				infoItemListSize_ = infoItemListSize_ - 1;
				break;
			}
		}
		// Removing index 3 moves slot 4 into 3, slot 5 into 4 and so on. Each source slot is then
		// marked empty, so slot 99 always ends up empty.
		for (int j = index; j < 99; j++) {
			infoItemList_[j][0] = infoItemList_[(j + 1)][0];
			infoItemList_[j][1] = infoItemList_[(j + 1)][1];
			infoItemList_[j][2] = infoItemList_[(j + 1)][2];
			infoItemList_[j][3] = infoItemList_[(j + 1)][3];
			infoItemList_[(j + 1)][0] = -1;
		}
	}

	/// <summary>
	/// Fills the first empty slot with a notice starting at x -92, y 90 and frame 0. When all 100
	/// slots are full, nothing is added.
	/// </summary>
	public static void  AddItemInfoList (data.Item item)
	{
		for (int i = 0; i < 100; i++) {
			if (infoItemList_[i][0] == -1) {
				infoItemList_[i][0] = item.kind_;
				infoItemList_[i][1] = -92;
				infoItemList_[i][2] = 90;
				infoItemList_[i][3] = 0;
				infoItemListSize_ = infoItemListSize_ + 1;
				break;
			}
		}
	}

	public void  DrawInfoItemAll (Graphics g)
	{
		// Draws only when this form is on top and not in watch mode. It skips empty slots instead
		// of stopping at them, and draws one image 97 per rarity point, 5 pixels apart.
		if (formMan_.GetTopForm () != this) {
			return;
		}
		if (watchMode_) {
			return;
		}
		for (int i = 0; i < 100; i++) {
			int[] ityi = infoItemList_[i];
			if (ityi[0] == -1) {
				continue;
			}
			int x = ityi[1];
			int y = ityi[2];
			int k = ityi[0];
			apdat_.resCom_.DrawSeb (g, x, y, 59);
			g.SetColor (30, 30, 30);
			g.DrawString2 ("" + main.AppData.itemData_ [k].name_, x + 20, y + 7);
			data.Item.DrawDirectClipping (g, x + 4 + 7, y + 7 + 7, k, SAVE_DATA_EX_15, SAVE_DATA_EX_15);
			int rare = data.Item.GetRareFromKind (k);
			int mojix = 5;
			for (int r = 0; r < rare; r++) {
				apdat_.resCom_.DrawSeb (g, x + 20 + r * mojix, y + 1, 97);
			}
		}
	}

	public void  UpDateInfoItemList ()
	{
		// Walks the packed list from the front and stops at the first empty slot. An entry waits
		// until the entry before it reaches frame SAVE_DATA_EX_GAMESPEED, so notices enter one
		// after another.
		for (int i = 0; i < 100; i++) {
			if (infoItemList_[i][0] == -1) {
				break;
			}
			if (((i - 1) >= 0) && infoItemList_[(i - 1)][3] < SAVE_DATA_EX_GAMESPEED) {
				break;
			}
			infoItemList_[i][3] = ((infoItemList_[i][3] + 1) % int.MaxValue);
			// Before frame SAVE_DATA_EX_GAMESPEED the entry slides sideways by INFO_MOVE_X,
			// playing a sound on frame 1 whose choice depends on rarity 3 or higher. After that it
			// rises by INFO_MOVE_Y.
			if (infoItemList_[i][3] < SAVE_DATA_EX_GAMESPEED) {
				infoItemList_[i][1] = infoItemList_[i][1] + INFO_MOVE_X[infoItemList_[i][3]];
				if (infoItemList_[i][3] == 1) {
					if (main.AppData.itemData_[infoItemList_[i][0]].rare_ >= 3) {
						apdat_.PlaySe (SAVE_DATA_EX_16);
					} else {
						apdat_.PlaySe (SAVE_DATA_EX_15);
					}
				}
			} else {
				int frame_id = infoItemList_[i][3];
				infoItemList_[i][2] = infoItemList_[i][2] - INFO_MOVE_Y[frame_id];
			}
			// An entry starting at y 90 is removed once it rises to 20 or less.
			if (infoItemList_[i][2] <= 20) {
				SubItemInfoList (i);
			}
		}
	}

	public void  DrawBreakChipInfo (Graphics g)
	{
	}

	public void  DrawPetitInfoWindow (Graphics g)
	{
	}

	public int  GetPasserPercent (int hour)
	{
		int rtn = CANT_PASS_WATER_AMOUNT;
		return rtn;
	}

	public bool  CheckRestWork ()
	{
		bool rtn = false;
		// Returns true as soon as any chip has constFinish_ unset. An empty list returns false.
		for (int i = 0; i < allChips_.Size(); i++) {
			if (!allChips_.ElementAt (i).constFinish_) {
				rtn = true;
				break;
			}
		}
		return rtn;
	}

	/// <summary>
	/// Only blocks of kind 3 are checked. A tile is queued when its path cell disagrees with its
	/// water: marked int.MaxValue but below CANT_PASS_WATER_AMOUNT, or finite but at or above it.
	/// map_ is indexed [y][x] and reservedMap_ [x][y]. The flag stops a tile being queued twice.
	/// </summary>
	public static void  CheckUpdateDijkstra (int x, int y, data.Block b)
	{
		if (b == null) {
			return;
		}
		if (b.kind_ != 3) {
			return;
		}
		bool against = false;
		if (map_[y][x] == int.MaxValue && b.waterAmount_ < CANT_PASS_WATER_AMOUNT) {
			against = true;
		}
		if (map_[y][x] != int.MaxValue && b.waterAmount_ >= CANT_PASS_WATER_AMOUNT) {		
			against = true;
		}
		if (against && (!reservedMap_[x][y])) {
			SetDijkstraReservMap (x, y);
			reservedMap_[x][y] = true;
		}
	}

	public static void  InitDikstraReservMap ()
	{
		// Clears the queue and all 60 by 60 flags, so tiles can be queued again.
		dijkstraReservMap_.RemoveAllElements ();
		for (int i = 0; i < 60; i++) {
			for (int j = 0; j < 60; j++) {
				reservedMap_[i][j] = false;
			}
		}
	}

	public static void  SetDijkstraReservMap (int x, int y)
	{
		// Nothing is added once the queue holds more than 240 entries.
		if (dijkstraReservMap_.Size () > 240) {
			return;
		}
		// Each entry is a two-element array holding x then y.
		int[] pos = new int[2];
		pos[0] = x;
		pos[1] = y;
		dijkstraReservMap_.AddElement (pos);
	}
	}
}
