using Xunit;
using bririlin.common.cfg;
using bririlin.unity.form;
using bririlin.unity.ui;
using form;
using main;
using surface;

namespace Game.Tests
{
	public class DebugTests
	{
		static void Keys(int mask, int times)
		{
			for (int i = 0; i < times; i++) {
				GameDriver.Key(mask);
			}
		}

		/// <summary>A new park, then the debug key with the setting on.</summary>
		static void OpenDebugMenu()
		{
			GameDriver.Boot();
			GameDriver.NewGame("ひまわり公園");
			Config.DEBUG = true;
			GameDriver.Key(Def.KEY_0);
		}

		static void Restore()
		{
			Config.DEBUG = false;
		}

		[Fact]
		public void DebugMenuRowsActAndPagesTurn()
		{
			try {
				OpenDebugMenu();
				Assert.IsType<DebugForm>(FormManager.GetInstance().GetCurrentForm());
				long money = AppData.GetInstance().secureMoney_.Get();
				GameDriver.Key(Def.KEY_DOWN);
				Keys(Def.KEY_RIGHT, 2);
				Assert.Equal(money + 20000, AppData.GetInstance().secureMoney_.Get());
				Assert.Contains((money + 20000).ToString(), GameDriver.Screen());
				// medals: three steps of -10 from 10 stop at 0
				GameDriver.Key(Def.KEY_DOWN);
				Keys(Def.KEY_LEFT, 3);
				Assert.Equal(0, GameForm.GetWanpakuMedal());
				// the row taps move the cursor: page row, right twice to page 2, last row gives every item
				GameDriver.TapArea(GameView.TOUCH_SELECT | 0);
				Keys(Def.KEY_RIGHT, 2);
				Assert.Contains("ｱｲﾃﾑ全部所持+1", GameDriver.Screen());
				int item = GameForm.haveItemAll_[data.Item.ITEM_ALL - 1];
				GameDriver.TapArea(GameView.TOUCH_SELECT | 6);
				GameDriver.Key(Def.KEY_ENTER);
				Assert.Equal(item + 1, GameForm.haveItemAll_[data.Item.ITEM_ALL - 1]);
				// page 3's state row: left twice from 1 stops at 0, and its preview is drawn
				GameDriver.TapArea(GameView.TOUCH_SELECT | 0);
				GameDriver.Key(Def.KEY_RIGHT);
				GameDriver.TapArea(GameView.TOUCH_SELECT | 2);
				Keys(Def.KEY_LEFT, 2);
				Assert.Equal(0, ((DebugForm)FormManager.GetInstance().GetCurrentForm()).charaState);
				GameDriver.TapArea(GameView.KEYID_SOFT2);
				GameDriver.Frames(1);
				Assert.IsType<GameForm>(FormManager.GetInstance().GetCurrentForm());
			} finally {
				Restore();
			}
		}

		[Fact]
		public void NewsRowShowsTheNoticeThenTheNews()
		{
			try {
				OpenDebugMenu();
				Keys(Def.KEY_DOWN, 15);
				GameDriver.Key(Def.KEY_ENTER);
				GameDriver.Frames(2);
				// the notice, pushed first, is drawn on top of the news and closes first
				string s = GameDriver.Screen();
				Assert.True(s.IndexOf("回覧板が回ってきました") > s.IndexOf("公園だより"));
				Assert.Contains("がオープンしました", s);
				GameDriver.Key(Def.KEY_ENTER);
				GameDriver.Frames(2);
				Assert.DoesNotContain("回覧板", GameDriver.Screen());
				Assert.Contains("公園だより", GameDriver.Screen());
			} finally {
				Restore();
			}
		}

		[Fact]
		public void DebugKeyDoesNothingWithTheSettingOff()
		{
			GameDriver.Boot();
			GameDriver.NewGame("ひまわり公園");
			Config.DEBUG = false;
			GameDriver.Key(Def.KEY_0);
			Restore();
			Assert.IsType<GameForm>(FormManager.GetInstance().GetCurrentForm());
		}

		[Fact]
		public void InheritDataCarriesIntoTheNextNewGame()
		{
			try {
				OpenDebugMenu();
				// page 1, row 7: every resident's base level 50
				GameDriver.Key(Def.KEY_RIGHT);
				Keys(Def.KEY_DOWN, 7);
				GameDriver.Key(Def.KEY_ENTER);
				// page 2, row 1: the inherit data
				Keys(Def.KEY_UP, 7);
				GameDriver.Key(Def.KEY_RIGHT);
				GameDriver.Key(Def.KEY_DOWN);
				GameDriver.Key(Def.KEY_ENTER);
				long money = AppData.GetInstance().secureMoney_.Get();
				int medals = GameForm.GetWanpakuMedal();
				Assert.Equal(2, GameForm.nowPlayRound_);
				// a second run on the same save folder reads the system save as a fresh start does
				GameDriver.Restart();
				GameDriver.NewGame("ひまわり公園");
				Assert.Equal(2, GameForm.nowPlayRound_);
				Assert.True(GameForm.IsRoundPlay());
				Assert.Equal(50 / 4 + 1, GameForm.allHumansBaseData_.ElementAt(0).lv_);
				Assert.Equal((long)(money * 0.15) + 50000, AppData.GetInstance().secureMoney_.Get());
				Assert.Equal(medals / 10 + 10, GameForm.GetWanpakuMedal());
			} finally {
				Restore();
			}
		}

		// Row 6 opens every flag, the contests of the tables too; row 8 lists them.
		[Fact]
		public void AllFlagsRowOpensEveryContest()
		{
			try {
				OpenDebugMenu();
				GameDriver.TapArea(GameView.TOUCH_SELECT | 6);
				GameDriver.Key(Def.KEY_ENTER);
				for (int i = 0; i < 20 && !(FormManager.GetInstance().GetCurrentForm() is DebugForm); i++) {
					GameDriver.Key(Def.KEY_ENTER);
				}
				GameDriver.TapArea(GameView.TOUCH_SELECT | 8);
				GameDriver.Key(Def.KEY_ENTER);
				string s = GameDriver.Screen();
				Assert.Contains("花のコンクール Lv1", s);
				Assert.Contains("生き物コンクール Lv1", s);
				Assert.Contains("公園コンクール Lv1", s);
			} finally {
				Restore();
			}
		}
	}
}
