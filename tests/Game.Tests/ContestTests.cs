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

		private static SubForm Top()
		{
			return FormManager.GetInstance().GetCurrentForm() as SubForm;
		}

		[Fact]
		public void ChallengeStartsFromTheMenuAndEndsWithItsResult()
		{
			GameDriver.Boot();
			GameDriver.NewGame("ひまわり公園");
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
			GameForm.nowChallenge_.time_ = GameForm.nowChallenge_.timeMax_ - 1;
			for (int i = 0; i < 100 && Top()?.type_ != 52; i++) {
				GameDriver.Frames(1);
			}
			GameDriver.Frames(60);
			File(GameDriver.Screen());
			Assert.Equal(52, Top().type_);
			Assert.Equal(0, GameForm.nowChallenge_.kind_);
			Assert.Matches("成功|失敗", GameDriver.Screen());
		}

		private static void File(string s) { System.IO.File.WriteAllText("/tmp/i13/probe.txt", s); }
	}
}
