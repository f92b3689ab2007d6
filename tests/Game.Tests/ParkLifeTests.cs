using System.Linq;
using Xunit;
using main;
using form;
using data;
using bririlin.unity.ui;

namespace Game.Tests
{
	public class ParkLifeTests
	{
		// A new park, past its opening windows.
		private static AppData NewPark()
		{
			GameDriver.Boot();
			GameDriver.NewGame("ひまわり公園");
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

		// A list cell of build tab tab: tapped twice (armed), then once more (picked on release).
		private static bririlin.unity.surface.TouchComponent Pick(int tab, int v)
		{
			GameDriver.SelectUntil(0x150000 | tab);
			GameDriver.TapArea(0x150000 | tab);
			GameDriver.SelectUntil(0x140000 | v);
			var a = Canvas.GetInstance().GetTouchAreas().Last(t => t.value == (0x140000 | v));
			for (int i = 0; i < 3; i++) GameDriver.Tap(a.x + a.w / 2, a.y + a.h / 2);
			Play(3);
			return a;
		}

		// In build mode (the park's first button): 花畑 is unlocked for its money (its form closed
		// with select) and placed at the cursor, 施設0 on its inner tile and 施設3 on its corner,
		// each by a tap and the place button; the back key then leaves the list and build mode.
		private static void PlaceTwoFacilities()
		{
			GameDriver.PanToFlatGround();
			GameDriver.TapArea(0x1A0000);
			var bed = Pick(6, 5);
			GameDriver.Tap(bed.x + bed.w / 2, bed.y + bed.h / 2);	// still armed once its form has closed
			GameDriver.TapArea(0x1C0001);
			int[][] at = { new[] { 0, 140 - 28 * GameForm.scale_ / 100 }, new[] { 3, 140 } };
			foreach (int[] c in at) {
				Pick(c[0], c[0]);
				GameDriver.Tap(120, c[1]);
				GameDriver.Frames(3);
				GameDriver.TapArea(0x1C0001);
				GameDriver.Frames(5);
				GameDriver.Key(Def.KEY_SOFT2);
			}
			GameDriver.Key(Def.KEY_SOFT2);
			Assert.Equal(2, GameForm.allChips_.Size());
			Assert.Equal(0, GameForm.menuMode_);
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

		// The month's visitors are the game's own count; each facility's fees are its benefit, and the money rises by both kinds of fee.
		[Fact]
		public void VisitorsWalkInPayAndUseFacilitiesAndGoHomeAtClosing()
		{
			AppData ap = NewPark();
			PlaceTwoFacilities();
			long money = ap.GetMoney();
			int visitors = GameForm.GetMonthVisitor();
			SetClock(ap, 0, 1, 60000);
			Play(3000);
			visitors = GameForm.GetMonthVisitor() - visitors;
			Assert.True(visitors >= 3);
			int fees = GameForm.allChips_.ElementAt(0).GetBenefit(), fees3 = GameForm.allChips_.ElementAt(1).GetBenefit();
			Assert.True(fees > 0 && fees3 > 0);
			Assert.True(ap.GetMoney() - money >= visitors * GameForm.GetEntranceFee() + fees + fees3);
			SetClock(ap, 0, 3, 43200);		// 21:00, closing
			for (int f = 0; f < 3000 && ap.GetHour() >= 21; f += 10) Play(10);
			Assert.True(ap.GetHour() < 7, "hour " + ap.GetHour());
			Assert.Equal(0, GameForm.allHumans_.Size());
		}

		// Build mode was left by the back key: the pop-up of 7:00 still shows.
		[Fact]
		public void MaintenanceIsPaidAtSevenForEachFacility()
		{
			AppData ap = NewPark();
			PlaceTwoFacilities();
			SetClock(ap, 1, 1, 0);			// 6:00
			string seen = "";
			for (int f = 0; f < 1200 && ap.GetHour() < 8; f++) seen += Play(1) + GameDriver.Screen();
			int paid = 0;
			for (int i = 0; i < 2; i++) {
				data.Chip c = GameForm.allChips_.ElementAt(i);
				Assert.Equal(c.GetMaintCost(), c.mCostTotal_);
				paid += c.mCostTotal_;
			}
			Assert.Equal(5 + 8, paid);
			Assert.Contains("維持費 <co=FF2222>" + paid + "Ｇ</co>が引かれました", seen);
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

		// 情報 -> 全体情報: the strings of the window, then back to the park.
		private static string Info()
		{
			GameDriver.TapArea(0x1A0003);
			GameDriver.TapArea(0x1B0003);
			GameDriver.Frames(1);
			string shown = GameDriver.Screen();
			for (int i = 0; i < 5 && !(FormManager.GetInstance().GetTopForm() is GameForm); i++) GameDriver.Key(Def.KEY_SOFT2);
			return shown;
		}

		// At 9:00, after the month's challenge windows, the player picks the kind rated from the next
		// 0:00 (keys and taps); a saved game keeps it. 全体情報 shows the sums of the park's blocks, less
		// one once a block is dug (menu flag 6 lets the dig button show); midnight counts them for the kind chosen, 7:00
		// shows its result and the count is gone by 10:00.
		[Fact]
		public void TheParkKindChosenAtNineIsRatedTheNextMonthOnTheParksBlocks()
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
			int blocks = int.Parse(System.Text.RegularExpressions.Regex.Match(Info(), "自然 (\\d+)").Groups[1].Value);
			Assert.True(blocks > 0);
			GameForm.SetMenuEnableFlag(6, true);	// as resident 6's first reward does
			for (int i = 0; i < 2; i++) {		// the first dig only shows its talk
				GameDriver.TapBlock(2, 40 + i);	// the flat base in the park's part of the map
				GameDriver.TapArea(0x130001);
				Play(30);
			}
			Assert.Contains("自然 " + (blocks - 1), Info());
			SetClock(ap, 0, 3, 84000);		// 23:50
			for (int f = 0; f < 3000 && ap.GetHour() != 3; f += 10) Play(10);
			Assert.Contains("自然系", GameDriver.Screen());
			Assert.Equal(blocks - 1, GameForm.natureAll);
			string seen = "";
			for (int f = 0; f < 6000 && ap.GetHour() < 10; f += 10) seen += Play(10);
			Assert.Equal(new[] { 0, 1, 0 }, GameForm.challengeLevel_);
			Assert.Contains("公園のレベルを上げた", seen.Replace("\n", ""));
			Assert.DoesNotContain("快適", GameDriver.Screen());
		}

		// Bands come only once the debug menu's ﾌﾗｸﾞ全追加 (a build with Config.DEBUG) lets them: band 1
		// is due at 10:00, the hour of the autosave, which writes its reservation; the park comes
		// back from that save and the band walks in.
		[Fact]
		public void ABandDueAtTenIsSavedWithTheParkAndComes()
		{
			AppData ap = NewPark();
			bool debug = bririlin.common.cfg.Config.DEBUG;
			try {
				bririlin.common.cfg.Config.DEBUG = true;
				GameDriver.Key(Def.KEY_0);
				for (int i = 0; i < 6; i++) GameDriver.Key(Def.KEY_DOWN);
				GameDriver.Key(Def.KEY_ENTER);
				for (int i = 0; i < 20 && FormManager.GetInstance().GetCurrentForm() is SubForm; i++) GameDriver.Key(Def.KEY_ENTER);	// its talks
				GameDriver.TapArea(surface.GameView.KEYID_SOFT2);
			} finally {
				bririlin.common.cfg.Config.DEBUG = debug;
			}
			SetClock(ap, 0, 1, 4 * 14400 - 400);	// 9:58
			for (int f = 0; f < 200 && ap.GetHour() < 10; f++) Play(1);
			Assert.Equal(1, GameForm.comeBandReserv_.Size());
			GameDriver.Restart();
			GameDriver.Key(Def.KEY_ENTER);
			GameDriver.Key(Def.KEY_ENTER);
			GameDriver.Frames(3);
			Assert.IsType<GameForm>(FormManager.GetInstance().GetCurrentForm());
			Assert.Equal(0, GameForm.comeBandReserv_.Size());
			Assert.Contains(Enumerable.Range(0, GameForm.allHumans_.Size()), i => GameForm.allHumans_.ElementAt(i).band_);
			Assert.Equal("", AppData.GetInstance().sysSave_.strs[10]);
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
			string errors = ap.sysSave_.strs[10];	// the error log the game's catch appends to
			SetClock(ap, 0, 0, 26400);		// 1:50
			Play(300);
			Assert.True(ap.GetHour() >= 2);
			Assert.Equal(errors, ap.sysSave_.strs[10]);
			Assert.IsType<GameForm>(FormManager.GetInstance().GetCurrentForm());
		}
	}
}
