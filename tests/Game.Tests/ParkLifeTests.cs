using Xunit;
using main;
using form;
using data;
using bririlin.unity.ui;

namespace Game.Tests
{
	public class ParkLifeTests
	{
		// A new park on flat ground, past its opening windows.
		private static AppData NewPark()
		{
			GameDriver.Boot();
			GameDriver.NewGame("ひまわり公園");
			GameDriver.FlatGround();
			Play(12);
			return AppData.GetInstance();
		}

		// Runs frames; a window on top (talk, start of a challenge) is closed with SELECT as the player does.
		private static string Play(int frames)
		{
			string seen = "";
			for (int f = 0; f < frames; f++) {
				if (FormManager.GetInstance().GetCurrentForm() is GameForm) {
					GameDriver.Frames(1);
				} else {
					seen += GameDriver.Screen() + "\n";
					GameDriver.Key(Def.KEY_ENTER);
				}
			}
			return seen;
		}

		private static void SetClock(AppData ap, int month, int quarter, int sec)
		{
			ap.save_.ints[1] = month; ap.save_.ints[2] = quarter; ap.save_.ints[3] = sec;
		}

		// Runs the clock (closing other windows with SELECT) until the park-kind window of 9:00 is on top.
		private static void RunToParkKind(AppData ap)
		{
			for (int f = 0; f < 3000; f++) {
				if (FormManager.GetInstance().GetCurrentForm() is SubForm s && s.type_ == 47) return;
				Play(1);
			}
			Assert.Fail("no park-kind window by hour " + ap.GetHour());
		}

		private static AppData SaveAndLoad(AppData ap)
		{
			GameDriver.TapArea(0x1A0004);
			GameDriver.TapArea(0x1B0000);
			GameDriver.Key(Def.KEY_ENTER);
			GameDriver.Restart();
			GameDriver.Key(Def.KEY_ENTER);
			GameDriver.Key(Def.KEY_DOWN);
			GameDriver.Key(Def.KEY_ENTER);
			GameDriver.Key(Def.KEY_ENTER);
			GameDriver.Frames(3);
			ap = AppData.GetInstance();
			Assert.Same(ap.frmGame_, FormManager.GetInstance().GetCurrentForm());
			return ap;
		}

		[Fact]
		public void TimeRunsIntoANewYearAndTheSpeedSettingDoublesThePace()
		{
			AppData ap = NewPark();
			SetClock(ap, 11, 3, 80000);		// 23:20 on the last month
			Play(400);
			Assert.Equal(1, ap.save_.ints[0]);
			Assert.Equal(0, ap.save_.ints[1]);
			Assert.True(ap.GetHour() >= 0 && ap.GetHour() < 7);
			SetClock(ap, 0, 1, 60000);		// 10:00, 12 a step
			GameForm.saveDataEx_[GameForm.SAVE_DATA_EX_GAMESPEED] = 1;
			int s0 = ap.save_.ints[3];
			GameDriver.Frames(50);
			int slow = ap.save_.ints[3] - s0;
			GameForm.saveDataEx_[GameForm.SAVE_DATA_EX_GAMESPEED] = 0;
			s0 = ap.save_.ints[3];
			GameDriver.Frames(50);
			Assert.Equal(600, slow);
			Assert.Equal(2 * slow, ap.save_.ints[3] - s0);
		}

		// The humans keep the AppData they first met, and the fees go there: what is read here
		// is what the game counts besides, in its own statics (visitors and income of the month).
		[Fact]
		public void VisitorsWalkInPayAndUseFacilitiesAndGoHomeAtClosing()
		{
			AppData ap = NewPark();
			for (int x = 3; x < 12; x++) for (int y = 45; y < 53; y++) GameForm.SetAreaKind(x, y, 0);
			GameForm.SetChipToMap(0, 3, 4, 50, true);
			GameForm.SetChipToMap(1, 3, 8, 48, true);
			SetClock(ap, 0, 1, 60000);
			Play(3000);
			Assert.True(GameForm.GetMonthVisitor() >= 3);
			Assert.True(GameForm.GetMonthIncome() >= 3 * GameForm.GetEntranceFee());
			int benefit = 0;
			for (int i = 0; i < GameForm.allChips_.Size(); i++) benefit += GameForm.allChips_.ElementAt(i).GetBenefit();
			Assert.True(benefit > 0);
			Assert.True(GameForm.GetMonthIncome() > GameForm.GetMonthVisitor() * GameForm.GetEntranceFee());
			SetClock(ap, 0, 3, 43200);		// 21:00, closing
			for (int f = 0; f < 3000 && ap.GetHour() >= 21; f += 10) Play(10);
			Assert.True(ap.GetHour() < 7, "hour " + ap.GetHour());
			Assert.Equal(0, GameForm.allHumans_.Size());
		}

		[Fact]
		public void MaintenanceIsPaidAtSevenForEachFacility()
		{
			AppData ap = NewPark();
			GameForm.SetChipToMap(0, 3, 4, 50, true);
			GameForm.SetChipToMap(1, 3, 8, 48, true);
			SetClock(ap, 1, 1, 0);			// 6:00
			Play(1200);
			Assert.True(ap.GetHour() >= 7);
			int paid = 0;
			for (int i = 0; i < GameForm.allChips_.Size(); i++) {
				data.Chip c = GameForm.allChips_.ElementAt(i);
				if (c.CheckEnable()) {
					Assert.Equal(c.GetMaintCost(), c.mCostTotal_);
					paid += c.mCostTotal_;
				}
			}
			Assert.True(paid > 0);
		}

		// The rating type a new game starts with (0); at 9:00 the park-kind window asks for the next.
		// Nothing in the game fills the point maps either: a few points are put on two cells.
		[Fact]
		public void TheRatingCountsTheParksPointsFromMidnightAndEndsAtNine()
		{
			AppData ap = NewPark();
			GameForm.nowSouhyouType_ = 0;
			foreach (float[][] m in new[] { GameForm.sportMap_, GameForm.natureMap_, GameForm.funMap_, GameForm.comfortMap_ }) {
				m[3][50] = 6; m[4][50] = 6;
			}
			SetClock(ap, 0, 3, 84000);		// 23:50
			for (int f = 0; f < 3000 && ap.GetHour() != 3; f += 10) Play(10);
			Assert.Contains("快適", GameDriver.Screen());
			Assert.True(GameForm.drawSouhyouFrame_ > 0);
			string seen = "";
			for (int f = 0; f < 6000 && ap.GetHour() < 10; f += 10) seen += Play(10);
			Assert.Equal(1, GameForm.challengeLevel_[0]);
			Assert.Contains("公園のレベルを上げた", seen.Replace("\n", ""));
			Assert.Equal(20, GameForm.chNeedExpRest_[0][0]);	// the next level's needs
			Assert.Contains("▶運動系 Lv2", seen);	// 9:00 asks for next month's kind; SELECT took the first
			Assert.Equal(0, GameForm.nowSouhyouType_);
			Assert.DoesNotContain("快適", GameDriver.Screen());
		}

		// Backing out of the 9:00 park-kind window leaves the type -1; it is saved as a byte and must
		// come back as -1, or the next midnight would count for a type that has no row.
		[Fact]
		public void NoRatingTypeSurvivesSaveAndLoadAndMidnightStaysQuiet()
		{
			AppData ap = NewPark();
			SetClock(ap, 0, 1, 41520);		// 8:53
			RunToParkKind(ap);
			GameDriver.Key(Def.KEY_SOFT2);
			for (int f = 0; f < 2000 && ap.GetHour() < 10; f += 10) Play(10);
			Assert.Equal(-1, GameForm.nowSouhyouType_);
			ap = SaveAndLoad(ap);
			Assert.Equal(-1, GameForm.nowSouhyouType_);
			SetClock(ap, 0, 3, 84000);		// 23:50
			for (int f = 0; f < 3000 && ap.GetHour() != 3; f += 10) Assert.DoesNotContain("快適", Play(10) + GameDriver.Screen());
			Assert.Equal(3, ap.GetHour());
		}

		// At 9:00, after the month's challenge windows, the player picks the kind rated from the next
		// 0:00 (keys and taps); a saved game keeps it, midnight counts for it, 7:00 shows its result.
		[Fact]
		public void TheParkKindChosenAtNineIsRatedTheNextMonth()
		{
			AppData ap = NewPark();
			SetClock(ap, 0, 1, 41520);		// 8:53 of the first month, a challenge month
			RunToParkKind(ap);
			Assert.NotNull(GameForm.nowChallenge_);
			Assert.Contains("▶運動系 Lv1", GameDriver.Screen());
			GameDriver.Key(Def.KEY_DOWN);
			GameDriver.Key(Def.KEY_DOWN);
			Assert.Contains("▶児童系 Lv1", GameDriver.Screen());
			GameDriver.TapArea(0x20001);
			Assert.Equal(-1, GameForm.nowSouhyouType_);
			GameDriver.TapArea(0x20001);
			Assert.Equal(1, GameForm.nowSouhyouType_);
			Assert.IsType<GameForm>(FormManager.GetInstance().GetCurrentForm());
			ap = SaveAndLoad(ap);
			Assert.Equal(1, GameForm.nowSouhyouType_);
			foreach (float[][] m in new[] { GameForm.sportMap_, GameForm.natureMap_, GameForm.funMap_, GameForm.comfortMap_ }) {
				m[3][50] = 6; m[4][50] = 6;
			}
			SetClock(ap, 0, 3, 84000);		// 23:50
			for (int f = 0; f < 3000 && ap.GetHour() != 3; f += 10) Play(10);
			Assert.Contains("自然系", GameDriver.Screen());
			string seen = "";
			for (int f = 0; f < 6000 && ap.GetHour() < 8; f += 10) seen += Play(10);
			Assert.Equal(new[] { 0, 1, 0 }, GameForm.challengeLevel_);
			Assert.Contains("公園のレベルを上げた", seen.Replace("\n", ""));
			Assert.Equal(20, GameForm.chNeedExpRest_[1][0]);
		}

		[Fact]
		public void AFlaggedFixedEventShowsItsTalkOnceAndEnds()
		{
			AppData ap = NewPark();
			GameForm.SetExEventFlagTrue(10034);	// as the first catch of a fish does
			string seen = Play(40);
			Assert.Contains("はじめて魚が釣れました", seen);
			Assert.True(GameForm.IsEndEvent(10034));
			Assert.DoesNotContain("はじめて魚が釣れました", Play(40));
			GameForm.SetExEventFlagTrue(10029);	// run where it happens, then only ended here
			AppData.GetTargetEvent(10029).ExeEvent();
			Assert.Contains("メダル", Play(60));
			Assert.True(GameForm.IsEndEvent(10029));
			Assert.Equal(1, AppData.GetTargetEvent(10029).exeCount_);
		}

		[Fact]
		public void TheNewGamesOwnGroundRechargesAtTwoWithoutError()
		{
			GameDriver.Boot();
			GameDriver.NewGame("ひまわり公園");
			AppData ap = AppData.GetInstance();
			SetClock(ap, 0, 0, 26400);		// 1:50
			Play(300);
			Assert.True(ap.GetHour() >= 2);
			Assert.DoesNotContain("エラー", string.Join("\n", bririlin.unity.ui.Graphics.Drawn));
			Assert.IsType<GameForm>(FormManager.GetInstance().GetCurrentForm());
		}
	}
}
