using System.Linq;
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
			Assert.Matches("成功|失敗", GameDriver.Screen());
		}

		// Places the chosen egg or seedling by tapping a spot twice, as the player does; the first
		// tap only asks. Then runs the challenge to its result.
		[Theory]
		[InlineData(2)]
		[InlineData(3)]
		public void EggAndSeedlingArePlacedByTapAndTheChallengeEndsWithItsResult(int kind)
		{
			NewPark();
			OpenChallengeList();
			for (int i = 1; i < kind; i++) {
				GameDriver.Key(Def.KEY_DOWN);
			}
			GameDriver.Key(Def.KEY_ENTER);
			GameDriver.Key(Def.KEY_LEFT);
			GameDriver.Key(Def.KEY_LEFT);
			System.Func<bool> placed = () => kind == 3 ? GameForm.GetChallengeEgg() != null : GameForm.GetChallengeNaegi() != null;
			System.Func<bool> placing = () => kind == 3 ? GameForm.nowSetChallengeEgg_ : GameForm.nowSetChallengeNaegi_;
			if (kind == 3) {	// a passable cell of bare bedrock (depth 5) in view: its prompt refuses the egg, and so does the tap
				int cx = (int)GameForm.camX_, cy = (int)GameForm.camY_, qx = GameForm.allBlock_[8][37][5].GetQuaX() + 28, qy = GameForm.allBlock_[8][37][5].GetQuaY() + 7;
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
			Assert.Contains(SubForm.challengeResultSuccess_ ? "成功" : "失敗", GameDriver.Screen());
			Assert.Equal(cleared + (SubForm.challengeResultSuccess_ ? 1 : 0), AppData.GetInstance().GetChallengeClearCount());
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

		[Fact]
		public void ContestIsEnteredFromItsMenuAndHeldAtItsHour()
		{
			NewPark();
			GameDriver.TapArea(0x1A0002);
			GameDriver.Key(Def.KEY_ENTER);
			GameDriver.Key(Def.KEY_DOWN);
			GameDriver.Key(Def.KEY_ENTER);
			Assert.Equal(11, Top().type_);
			GameForm.SetMenuEnableFlag(1, true);
			GameForm.SetConcourOK(0);
			GameForm.SetConcourOK(2);
			GameDriver.Key(Def.KEY_ENTER);
			Assert.Equal(63, Top().type_);
			Assert.Contains("公園コンクール Lv1", GameDriver.Screen());
			GameDriver.Key(Def.KEY_DOWN);
			GameDriver.Key(Def.KEY_ENTER);
			Assert.Equal(2, AppData.GetInstance().save_.ints[12]);
			GameDriver.Key(Def.KEY_LEFT);
			GameDriver.Key(Def.KEY_LEFT);
			RunUntil(0, 14, SubForm.TYPE_CONCOUR);
			Assert.Equal(1, GameForm.nowConcourLv_);
			Assert.False(GameForm.dontConcour_);
			string shown = PlayOut(1000);
			Assert.Matches("総合\\d+点 .+です！", shown);
			int[] sums = { SubForm.sum_rival_1, SubForm.sum_rival_2, SubForm.sum_my_shop };
			Assert.Equal(sums.Max(), sums[SubForm.winnerIs_ - 1]);
			Assert.IsType<GameForm>(FormManager.GetInstance().GetCurrentForm());
			Assert.Equal(-1, AppData.GetInstance().save_.ints[12]);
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
