using System.Linq;
using Xunit;
using bririlin.unity.ui;
using form;

namespace Game.Tests
{
	public class ResidentsTests
	{
		private static void NewPark()
		{
			GameDriver.Boot();
			GameDriver.NewGame("ひまわり公園");
		}

		// 開発 (main button 1) then its row: 0 掲示板, 1 研究, 2 投資.
		private static void OpenDevelop(int row)
		{
			GameDriver.TapArea(0x1A0001);
			GameDriver.Frames(2);
			GameDriver.TapArea(0x1B0000 | row);
			GameDriver.Frames(2);
		}

		// SELECT opens the picked entry of a board, SELECT again takes it (bought, started or finished).
		private static void TakeEntry()
		{
			GameDriver.Key(Def.KEY_ENTER);
			GameDriver.Key(Def.KEY_ENTER);
		}

		// Back from a board to the park.
		private static void LeaveBoard()
		{
			for (int i = 0; i < 3; i++) {
				GameDriver.Key(Def.KEY_SOFT2);
			}
		}

		// A new park with a flower bed and two facilities in its flat corner, at 10:00 of the first day.
		private static main.AppData ParkWithFacilities()
		{
			NewPark();
			GameDriver.CloseForms();
			for (int x = 3; x < 12; x++) for (int y = 45; y < 53; y++) GameForm.SetAreaKind(x, y, 5);
			GameForm.SetChipToMap(0, 3, 4, 50, true);
			GameForm.SetChipToMap(1, 3, 8, 48, true);
			var ap = main.AppData.GetInstance();
			ap.save_.ints[1] = 0; ap.save_.ints[2] = 1; ap.save_.ints[3] = 60000;
			return ap;
		}

		// The park plays on (each window closed with SELECT, as the player does) until done holds.
		private static void PlayUntil(System.Func<bool> done)
		{
			for (int f = 0; f < 10000 && !done(); f++) {
				if (FormManager.GetInstance().GetCurrentForm() is GameForm) {
					GameDriver.Frames(1);
				} else {
					GameDriver.Key(Def.KEY_ENTER);
				}
			}
			GameDriver.CloseForms();
		}

		// Resident 9's first reward asks for アイテム0 on the 掲示板: refused while the item is not held;
		// dug from the ground, the item finishes the request for its 1000 and the request leaves the board.
		[Fact]
		public void AResidentsRequestIsFinishedWithADugItemAndLeavesTheBoard()
		{
			var ap = ParkWithFacilities();
			PlayUntil(() => GameForm.bbsData_.Size() == 3);
			OpenDevelop(0);
			Assert.Contains("アイテム0の依頼", GameDriver.Screen());
			long money = ap.secureMoney_.Get();
			TakeEntry();
			Assert.Equal(money, ap.secureMoney_.Get());
			Assert.Contains("アイテム0の依頼", GameDriver.Screen());
			LeaveBoard();
			PlayUntil(() => GameForm.GetMenuEnableFlag(6));	// resident 6's reward: the dig button
			for (int x = 6; x < 20 && GameForm.haveItemAll_[0] == 0; x++) {
				GameDriver.TapBlock(x, 40);
				GameDriver.CloseForms();
				GameDriver.TapArea(0x130001);
				GameDriver.Frames(3);
				GameDriver.CloseForms();
			}
			int items = GameForm.haveItemAll_[0];
			money = ap.secureMoney_.Get();
			OpenDevelop(0);
			TakeEntry();
			Assert.Equal(money + 1000, ap.secureMoney_.Get());
			Assert.Equal(items - 1, GameForm.haveItemAll_[0]);
			Assert.DoesNotContain("アイテム0の依頼", GameDriver.Screen());
		}

		// Resident 0, who comes to the park, gives 花 as its first reward: its window says so, and build mode's 地形 tab lists
		// the block; a tap stacks it on the flat ground beside the entrance.
		[Fact]
		public void AResidentsBlockRewardIsStackedFromTheTerrainTab()
		{
			ParkWithFacilities();
			string seen = "";
			PlayUntil(() => (seen += GameDriver.Screen()).Contains("をもらいました") && GameForm.haveBlockAll_[10] == 1);
			Assert.Contains("<co=2222FF>花</co>", seen);
			GameDriver.PanToFlatGround();
			GameDriver.TapArea(0x1A0000);
			GameDriver.Frames(60);
			GameDriver.SelectUntil(0x150004);
			GameDriver.TapArea(0x150004);
			GameDriver.Frames(3);
			GameDriver.TapArea(0x2000A);
			GameDriver.Frames(3);
			int depth = GameForm.depthMap_[2][52];
			GameDriver.Tap(120, 140);
			GameDriver.Frames(3);
			Assert.Equal(0, GameForm.haveBlockAll_[10]);
			Assert.Equal(depth - 1, GameForm.depthMap_[2][52]);
		}

		// Resident 4's first reward (event 203) puts research 0 and investment 0 on their boards. Each is
		// refused while the medals or the money are short; at the hours that follow, the research paid in
		// medals gives its vehicle, and the investment started for its money runs to its end and brings resident 30.
		[Fact]
		public void AResidentsRewardBringsResearchAndAnInvestmentThatRunToTheirEnd()
		{
			var ap = ParkWithFacilities();
			PlayUntil(() => GameForm.investAvailable_[0] == 1);
			int medals = GameForm.GetWanpakuMedal();
			GameForm.wanpakuMedal_ = 2;
			OpenDevelop(1);
			Assert.Contains("乗り物0の研究", GameDriver.Screen());
			TakeEntry();
			Assert.Equal(1, GameForm.researchAvailable_[0]);
			GameForm.wanpakuMedal_ = medals;
			TakeEntry();
			Assert.Equal(medals - 3, GameForm.GetWanpakuMedal());
			Assert.Equal(2, GameForm.researchAvailable_[0]);
			Assert.DoesNotContain("乗り物0の研究", GameDriver.Screen());
			LeaveBoard();
			OpenDevelop(2);
			Assert.Contains("住人を呼ぶ投資", GameDriver.Screen());
			long money = ap.secureMoney_.Get();
			ap.SubMoney((int)money - 9999);
			TakeEntry();
			Assert.Equal(1, GameForm.investAvailable_[0]);
			ap.AddMoney((int)money - 9999);
			TakeEntry();
			Assert.Equal(money - 10000, ap.secureMoney_.Get());
			Assert.Equal(3, GameForm.investAvailable_[0]);
			LeaveBoard();
			Assert.False(GameForm.discoverVehicleList_[0]);
			// the clock is put half a minute before 21:00, each time, until the 21:00 ticks end the investment
			for (int i = 0; i < 60 && GameForm.investAvailable_[0] != 2; i++) {
				ap.save_.ints[2] = 3; ap.save_.ints[3] = 43080;
				PlayUntil(() => ap.GetHour() == 21);
				Assert.True(GameForm.discoverVehicleList_[0]);
			}
			Assert.Equal(2, GameForm.investAvailable_[0]);
			Assert.Equal(100, GameForm.charaComerFlag_[30]);
		}

		[Fact]
		public void ItemCompositionUsesItsMaterials()
		{
			NewPark();
			GameForm.SetMenuEnableFlag(7, true);
			System.Array.Clear(GameForm.haveCompItemAll_);
			System.Array.Clear(GameForm.haveItemAll_);
			GameForm.AddHaveItem(0, 1);
			GameForm.AddHaveItem(1, 1);
			GameDriver.ComposeFirstItem();
			Assert.Equal(1, GameForm.haveCompItemAll_[0]);
			Assert.Equal(0, GameForm.haveItemAll_[0] + GameForm.haveItemAll_[1]);
			GameDriver.Frames(30);
			Assert.Contains("新しい道具が使え", GameDriver.Screen());
			// the materials are used up: pressing again makes nothing more
			GameDriver.Key(Def.KEY_ENTER);
			GameDriver.Key(Def.KEY_ENTER);
			Assert.Equal(1, GameForm.haveCompItemAll_[0]);
		}

		[Fact]
		public void FacilityDetailShowsItsLandmarkAndClosesWithoutEndingTheGame()
		{
			NewPark();
			GameDriver.CloseForms();
			var gf = (GameForm)FormManager.GetInstance().GetTopForm();
			// facility 0 is the landmark 記念塔's chip (not a base chip: the MAP_DEPTH_ALL window)
			gf.ShowChipDetail(main.AppData.GetTargetChip(0));
			GameDriver.Frames(3);
			Assert.Contains("記念塔", GameDriver.Screen());
			Assert.Contains("買取金", GameDriver.Screen());
			GameDriver.Key(Def.KEY_ENTER);
			Assert.IsType<GameForm>(FormManager.GetInstance().GetTopForm());
		}

		[Fact]
		public void ResidentsFirstLevelPaysItsMoneyRewardOnce()
		{
			NewPark();
			GameDriver.CloseForms();
			var h = GameForm.allHumansBaseData_.ElementAt(10);
			int income = GameForm.GetMonthIncome();
			h.exp_ = h.GetNeedNextLvExp();
			h.CheckLevelUp();
			GameDriver.Frames(20);
			Assert.Contains("お金をどうぞ", GameDriver.Screen());
			int paid = GameForm.GetMonthIncome() - income;
			Assert.InRange(paid, 5000, 8000);
			Assert.Equal(0, paid % 1000);
			GameDriver.CloseForms();
			// level 2 is below the next tier (7): nothing more is paid
			h.exp_ = h.GetNeedNextLvExp();
			h.CheckLevelUp();
			GameDriver.Frames(20);
			Assert.Equal(2, h.lv_);
			Assert.Equal(paid, GameForm.GetMonthIncome() - income);
		}

		[Fact]
		public void ResidentsEventRewardOpensAMenu()
		{
			NewPark();
			GameDriver.CloseForms();
			Assert.False(GameForm.GetMenuEnableFlag(6));
			var h = GameForm.allHumansBaseData_.ElementAt(6);	// its first reward is event 205: the dig menu
			h.exp_ = h.GetNeedNextLvExp();
			h.CheckLevelUp();
			GameDriver.Frames(20);
			Assert.Contains("新しいメニューが使えるように", GameDriver.Screen());
			Assert.True(GameForm.GetMenuEnableFlag(6));
		}

		// 行動 -> 改良 is drawn "????" and does nothing until resident 5's first reward (event 204) unlocks it;
		// then it opens the make (強化) window over the facilities.
		[Fact]
		public void TheLockedImproveRowOpensTheMakeWindowOnceAResidentsRewardUnlocksIt()
		{
			ParkWithFacilities();
			GameDriver.TapArea(0x1A0002);
			GameDriver.Frames(2);
			GameDriver.TapArea(0x1B0002);
			GameDriver.Frames(3);
			Assert.Contains("????", GameDriver.Screen());
			Assert.DoesNotContain("強化する物を", GameDriver.Screen());
			for (int i = 0; i < 3 && !(FormManager.GetInstance().GetTopForm() is GameForm); i++) {
				GameDriver.Key(Def.KEY_SOFT2);
			}
			PlayUntil(() => GameForm.GetMenuEnableFlag(4));
			GameDriver.TapArea(0x1A0002);
			GameDriver.Frames(2);
			GameDriver.TapArea(0x1B0002);
			GameDriver.Frames(3);
			Assert.Contains("強化する物を", GameDriver.Screen());
			Assert.Contains(main.AppData.chipData_[12].name_, GameDriver.Screen());
		}

		[Fact]
		public void FacilitiesDroppedInTheMakeWindowMergeAndRaiseTheBasesLevel()
		{
			NewPark();
			GameDriver.CloseForms();
			GameForm.SetMenuEnableFlag(4, true);
			System.Array.Clear(GameForm.haveChipAll_);
			GameForm.haveChipAll_[8] = 1;
			GameForm.haveChipAll_[12] = 1;
			var chip = main.AppData.chipData_[8];
			chip.AddExp(90);	// 10 short of level 1
			GameDriver.TapArea(0x1A0002);
			GameDriver.Frames(2);
			GameDriver.TapArea(0x1B0002);
			GameDriver.Frames(3);
			GameDriver.DropIntoMakeWindow(8);
			Assert.Equal(1, SubForm.makeUseObject_.Size());
			Assert.Equal(0, GameForm.haveChipAll_[8]);
			Assert.DoesNotContain("強化する物を", GameDriver.Screen());
			// facility 16 is not held: nothing drops
			GameDriver.DropIntoMakeWindow(16);
			Assert.Equal(1, SubForm.makeUseObject_.Size());
			// the second facility merges into the first (the base) and gives it its experience
			GameDriver.DropIntoMakeWindow(12);
			Assert.Equal(0, GameForm.haveChipAll_[12]);
			Assert.Equal(8, (int)SubForm.makeUseObject_.ElementAt(0)[1]);
			Assert.Equal(1, chip.GetLv());
			Assert.True(chip.exp_ >= 100);
		}
	}
}
