using Xunit;
using bririlin.unity.ui;
using form;
using main;

namespace Game.Tests
{
	public class ContestTests
	{
		// 行動 on the main menu, then its first row (チャレンジ): the challenge list.
		private static void OpenChallengeList()
		{
			GameDriver.TapArea(0x1A0002);
			GameDriver.Key(Def.KEY_ENTER);
			GameDriver.Key(Def.KEY_ENTER);
		}

		private static void NewPark()
		{
			GameDriver.Boot();
			GameDriver.NewGame("ひまわり公園");
		}

		private static SubForm Top()
		{
			return FormManager.GetInstance().GetCurrentForm() as SubForm;
		}

		// The challenge's clock is put at its end; its result form shows and the challenge is over.
		private static void RunChallengeToItsResult()
		{
			GameForm.nowChallenge_.time_ = GameForm.nowChallenge_.timeMax_ - 1;
			for (int i = 0; i < 100 && Top()?.type_ != 52; i++) {
				GameDriver.Frames(1);
			}
			GameDriver.Frames(60);
			Assert.Equal(52, Top().type_);
			Assert.Equal(0, GameForm.nowChallenge_.kind_);
		}

		[Fact]
		public void ChallengeStartsFromTheMenuAndEndsWithItsResult()
		{
			NewPark();
			OpenChallengeList();
			Assert.Contains("▶釣りチャレンジ", GameDriver.Screen());
			Assert.Contains("卵チャレンジ", GameDriver.Screen());
			GameDriver.Key(Def.KEY_SOFT2);
			Assert.Equal(0, GameForm.nowChallenge_.kind_);
			GameDriver.Key(Def.KEY_ENTER);
			GameDriver.Key(Def.KEY_DOWN);
			GameDriver.Key(Def.KEY_DOWN);
			GameDriver.Key(Def.KEY_ENTER);
			Assert.Equal(3, GameForm.nowChallenge_.kind_);
			Assert.True(GameForm.nowSetChallengeEgg_);
			GameDriver.Key(Def.KEY_LEFT);
			GameDriver.Key(Def.KEY_LEFT);
			Assert.Contains("卵を置く場所を選んでください", GameDriver.Screen());
			GameDriver.Key(Def.KEY_SOFT2);
			Assert.False(GameForm.nowSetChallengeEgg_);
			Assert.Equal(0, GameForm.nowChallenge_.kind_);
			OpenChallengeList();
			GameDriver.Key(Def.KEY_ENTER);
			Assert.Equal(1, GameForm.nowChallenge_.kind_);
			GameDriver.Key(Def.KEY_LEFT);
			GameDriver.Key(Def.KEY_LEFT);
			RunChallengeToItsResult();
			Assert.Contains("失敗", GameDriver.Screen());	// the seeded run: nothing caught, rate 0
		}

		// Places the chosen egg or seedling by tapping a spot twice, as the player does; the first
		// tap only asks. Then runs the challenge to its result.
		[Theory]
		[InlineData(2)]
		[InlineData(3)]
		public void EggAndSeedlingArePlacedByTapAndTheChallengeEndsWithItsResult(int kind)
		{
			NewPark();
			AppData.GetInstance().frmGame_.DigTargetBlock(GameForm.allBlock_[2][50][4], true);	// the flat base beside the entrance, dug to bare bedrock
			GameDriver.Frames(30);
			OpenChallengeList();
			Assert.Equal(5, GameForm.GetPosDepth(2, 50));
			for (int i = 1; i < kind; i++) {
				GameDriver.Key(Def.KEY_DOWN);
			}
			GameDriver.Key(Def.KEY_ENTER);
			GameDriver.Key(Def.KEY_LEFT);
			GameDriver.Key(Def.KEY_LEFT);
			System.Func<bool> placed = () => kind == 3 ? GameForm.GetChallengeEgg() != null : GameForm.GetChallengeNaegi() != null;
			System.Func<bool> placing = () => kind == 3 ? GameForm.nowSetChallengeEgg_ : GameForm.nowSetChallengeNaegi_;
			if (kind == 3) {	// the bedrock cell (depth 5): its prompt refuses the egg, and so does the tap
				int cx = (int)GameForm.camX_, cy = (int)GameForm.camY_, qx = GameForm.allBlock_[2][50][5].GetQuaX() + 28, qy = GameForm.allBlock_[2][50][5].GetQuaY() + 7;
				AppData.GetInstance().frmGame_.SetCameraPosition(qx - 120, qy - 100);
				for (int i = 0; i < 2; i++) {
					GameDriver.Tap(120 * GameForm.scale_ / 100, 100 * GameForm.scale_ / 100 + GameForm.VIEW_Y);
					GameDriver.Frames(2);
					Assert.Contains("ここに卵は置けません", GameDriver.Screen());
				}
				Assert.False(placed());
				Assert.True(placing());
				AppData.GetInstance().frmGame_.SetCameraPosition(cx, cy);
			}
			GameDriver.Tap(200, 60);
			Assert.False(placed());
			Assert.True(placing());
			GameDriver.Frames(2);
			Assert.Contains(kind == 3 ? "ここに卵を置きますか？" : "ここに苗木を植えますか？", GameDriver.Screen());
			GameDriver.Tap(200, 60);
			GameDriver.Frames(2);
			Assert.True(placed());
			Assert.False(placing());
			Assert.Contains("ﾁｬﾚﾝｼﾞが始まりました", GameDriver.Screen());
			int cleared = AppData.GetInstance().GetChallengeClearCount();
			RunChallengeToItsResult();
			Assert.Contains("失敗", GameDriver.Screen());	// the seeded run: rate 0, no clear
			Assert.Equal(cleared, AppData.GetInstance().GetChallengeClearCount());
		}

		// Sets the clock a little before the hour h (a day is 4 quarters of 6 hours) and runs
		// frames, answering talks, until the form of type until is on top.
		private static void RunUntil(int month, int h, int until)
		{
			AppData.GetInstance().save_.ints[1] = month;
			AppData.GetInstance().save_.ints[2] = h / 6 - (h % 6 == 0 ? 1 : 0);
			AppData.GetInstance().save_.ints[3] = h % 6 == 0 ? 86000 : h % 6 * 14400 - 400;
			for (int i = 0; i < 300 && Top()?.type_ != until; i++) {
				if (Top()?.type_ == 0) {
					GameDriver.Key(Def.KEY_ENTER);
				}
				GameDriver.Frames(1);
			}
			Assert.Equal(until, Top()?.type_);
		}

		// Runs the form on top through its show and closes it with select.
		private static string PlayOut(int frames)
		{
			GameDriver.Frames(frames);
			string shown = GameDriver.Screen();
			GameDriver.Key(Def.KEY_ENTER);
			return shown;
		}

		// 行動 (main button 2), its row 1 (公園ｺﾝｸｰﾙ): the contest list, whose first contest select
		// enters; soft key 2 closes the menus.
		private static string EnterContest()
		{
			GameDriver.TapArea(0x1A0002);
			GameDriver.Frames(2);
			GameDriver.TapArea(0x1B0001);
			GameDriver.Frames(2);
			string shown = GameDriver.Screen();
			GameDriver.Key(Def.KEY_ENTER);
			for (int i = 0; i < 3 && Top() != null; i++) {
				GameDriver.Key(Def.KEY_SOFT2);
			}
			return shown;
		}

		// Plays on (closing other windows with select) to the contest of the hour, runs it through
		// and closes it; paid is the money the close gave.
		private static string HoldContest(out long paid)
		{
			for (int i = 0; i < 9000 && Top()?.type_ != SubForm.TYPE_CONCOUR; i++) {
				if (Top() != null) {
					GameDriver.Key(Def.KEY_ENTER);
				}
				GameDriver.Frames(1);
			}
			Assert.Equal(14, AppData.GetInstance().GetHour());
			GameDriver.Frames(1000);
			string shown = GameDriver.Screen();
			long money = AppData.GetInstance().secureMoney_.Get();
			GameDriver.Key(Def.KEY_ENTER);
			paid = AppData.GetInstance().secureMoney_.Get() - money;
			Assert.Null(Top());
			Assert.Equal(-1, AppData.GetInstance().save_.ints[12]);
			return shown;
		}

		// A new park whose resident 2 reaches its first level: its reward, event 201, opens the
		// contest row.
		private static void NewParkWithTheContestRow()
		{
			NewPark();
			GameDriver.CloseForms();
			var h = GameForm.allHumansBaseData_.ElementAt(2);
			h.exp_ = h.GetNeedNextLvExp();
			h.CheckLevelUp();
			GameDriver.CloseForms();
		}

		[Fact]
		public void ContestOpensByAResidentsRewardAndAWinRaisesItsLevelAndPaysItsAward()
		{
			NewParkWithTheContestRow();
			string list = EnterContest();
			Assert.Contains("▶花のコンクール Lv1", list);	// contest 0, open from the new game, alone
			Assert.Single(list.Split('\n'), l => l.Contains("コンクール Lv"));
			Assert.Equal(0, AppData.GetInstance().save_.ints[12]);
			// no facility: the judges give the park nothing, its votes (4) lose; nothing is given
			Assert.Matches("総合\\d+点 .+です！", HoldContest(out long paid));
			Assert.Equal(4, SubForm.sum_my_shop);
			Assert.NotEqual(3, SubForm.winnerIs_);
			Assert.Equal(0, paid);
			Assert.Contains("▶花のコンクール Lv1", EnterContest());
			// a new park with ten facilities wins: Lv2, and the win point that GetTargetAward gives
			// at Lv1 (200 times 1.05 in float, truncated)
			NewParkWithTheContestRow();
			for (int k = 0; k < 10; k++) {
				GameForm.SetChipToMap(k, 3, 3 + k, 50, true);
			}
			EnterContest();
			Assert.Contains("ひまわり公園です！", HoldContest(out paid));
			Assert.Equal(3, SubForm.winnerIs_);
			Assert.Equal(209, paid);
			Assert.Contains("▶花のコンクール Lv2", EnterContest());
		}

		[Fact]
		public void YearEndRankingScoresTheParkAndShowsItsRank()
		{
			NewPark();
			RunUntil(11, 12, 25);
			Assert.Contains("ランキングポイント計算", PlayOut(200));
			Assert.Equal(55, Top().type_);
			string shown = "";
			for (int i = 0; i < 300; i++) {
				GameDriver.Frames(1);
				shown += GameDriver.Screen();
			}
			GameDriver.Key(Def.KEY_ENTER);
			int rank = GameForm.allAwardResult_[0];
			Assert.InRange(rank, 1, 999);
			Assert.Contains("第" + rank + "名", shown);
			Assert.IsType<GameForm>(FormManager.GetInstance().GetCurrentForm());
		}
	}
}
