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

		// 開発 (main button 1) then its row: 0 掲示板, 2 投資.
		private static void OpenDevelop(int row)
		{
			GameDriver.TapArea(0x1A0001);
			GameDriver.Frames(2);
			GameDriver.TapArea(0x1B0000 | row);
			GameDriver.Frames(2);
		}

		[Fact]
		public void RequestIsFinishedWithItsRewardAndLeavesTheBoard()
		{
			NewPark();
			var ap = main.AppData.GetInstance();
			// the park's statics may hold another game's state: start from none held
			GameForm.bbsData_.RemoveAllElements();
			GameForm.haveItemAll_[1] = 0;
			GameForm.haveItemAll_[2] = 0;
			GameForm.AddNewBbsData(0, 1, true);
			GameForm.AddNewBbsData(0, 2, true);
			GameForm.AddHaveItem(2, 1);
			GameDriver.Frames(3);
			OpenDevelop(0);
			Assert.Contains("アイテム1の依頼", GameDriver.Screen());
			Assert.Contains("アイテム2の依頼", GameDriver.Screen());
			long money = ap.secureMoney_.Get();
			// item 1 is not held: the request stays and pays nothing
			GameDriver.Key(Def.KEY_ENTER);
			GameDriver.Key(Def.KEY_ENTER);
			Assert.Equal(money, ap.secureMoney_.Get());
			Assert.Equal(2, GameForm.bbsData_.Size());
			GameDriver.Key(Def.KEY_DOWN);
			GameDriver.Key(Def.KEY_ENTER);
			GameDriver.Key(Def.KEY_ENTER);
			Assert.Equal(money + 1000, ap.secureMoney_.Get());
			Assert.Equal(0, GameForm.haveItemAll_[2]);
			Assert.Equal(1, GameForm.bbsData_.Size());
			Assert.DoesNotContain("アイテム2の依頼", GameDriver.Screen());
		}

		[Fact]
		public void InvestmentStartsAtItsCostAndProgressesByTheHour()
		{
			NewPark();
			var ap = main.AppData.GetInstance();
			GameForm.SetInvestAvailable_(0);
			GameDriver.CloseForms();
			OpenDevelop(2);
			Assert.Contains("住人を呼ぶ投資", GameDriver.Screen());
			long money = ap.secureMoney_.Get();
			GameDriver.Key(Def.KEY_ENTER);
			GameDriver.Key(Def.KEY_ENTER);
			Assert.Equal(money - 10000, ap.secureMoney_.Get());
			Assert.Equal(3, GameForm.investAvailable_[0]);
			Assert.Contains("0%", GameDriver.Screen());
			for (int i = 0; i < 3; i++) {
				GameDriver.Key(Def.KEY_SOFT2);
			}
			for (int i = 0; i < 60 && GameForm.investAvailable_[0] < 5; i++) {
				GameDriver.Frames(100);
				GameDriver.CloseForms();
			}
			Assert.True(GameForm.investAvailable_[0] >= 5);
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
			var h = GameForm.allHumansBaseData_.ElementAt(0);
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

		[Fact]
		public void ImproveRowOpensTheMakeWindowOverTheHeldFacilities()
		{
			NewPark();
			GameDriver.CloseForms();
			GameForm.SetMenuEnableFlag(4, true);
			System.Array.Clear(GameForm.haveChipAll_);
			GameForm.haveChipAll_[12] = 1;
			// 行動 -> 改良 opens the make (強化) window over the facilities held
			GameDriver.TapArea(0x1A0002);
			GameDriver.Frames(2);
			GameDriver.TapArea(0x1B0002);
			GameDriver.Frames(3);
			Assert.Contains("強化する物を", GameDriver.Screen());
			Assert.Contains(main.AppData.chipData_[12].name_, GameDriver.Screen());
			GameDriver.Key(Def.KEY_SOFT2);
			GameDriver.Frames(2);
			Assert.DoesNotContain("強化する物を", GameDriver.Screen());
		}

		[Fact]
		public void ResearchIsPaidInMedalsAndGivesItsVehicleAtTheHour()
		{
			NewPark();
			GameForm.SetResearchAvailable_(0);
			GameForm.SetResearchAvailable_(1);
			GameDriver.CloseForms();
			GameForm.wanpakuMedal_ = 4;
			OpenDevelop(1);
			Assert.Contains("乗り物0の研究", GameDriver.Screen());
			// research 1 needs 5 medals: 4 buy nothing
			GameDriver.Key(Def.KEY_DOWN);
			GameDriver.Key(Def.KEY_ENTER);
			GameDriver.Key(Def.KEY_ENTER);
			Assert.Equal(4, GameForm.GetWanpakuMedal());
			Assert.Equal(1, GameForm.researchAvailable_[1]);
			GameDriver.Key(Def.KEY_UP);
			GameDriver.Key(Def.KEY_ENTER);
			GameDriver.Key(Def.KEY_ENTER);
			Assert.Equal(1, GameForm.GetWanpakuMedal());
			Assert.Equal(2, GameForm.researchAvailable_[0]);
			GameDriver.Frames(2);
			Assert.DoesNotContain("乗り物0の研究", GameDriver.Screen());
			Assert.Contains("乗り物1の研究", GameDriver.Screen());
			for (int i = 0; i < 3; i++) {
				GameDriver.Key(Def.KEY_SOFT2);
			}
			Assert.IsType<GameForm>(FormManager.GetInstance().GetTopForm());
			Assert.False(GameForm.discoverVehicleList_[0]);
			for (int i = 0; i < 60 && !GameForm.discoverVehicleList_[0]; i++) {
				GameDriver.Frames(100);
				GameDriver.CloseForms();
			}
			Assert.True(GameForm.discoverVehicleList_[0]);
			Assert.False(GameForm.discoverVehicleList_[1]);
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
