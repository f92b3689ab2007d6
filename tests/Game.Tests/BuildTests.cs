using System.Linq;
using Xunit;
using bririlin.unity.ui;
using form;

namespace Game.Tests
{
	public class BuildTests
	{
		private static void EnterBuildOnFlatGround()
		{
			GameDriver.Boot();
			GameDriver.NewGame("ひまわり公園");
			GameDriver.FlattenOpenCorner();
			GameForm.menuMode_ = 0;
			GameDriver.Frames(2);
			for (int i = 0; i < 20 && !Canvas.GetInstance().GetTouchAreas().Any(t => t.value == 0x1A0000); i++) {
				GameDriver.Key(Def.KEY_ENTER);
				GameDriver.Frames(20);
			}
			GameDriver.TapArea(0x1A0000);
			GameDriver.Frames(60);
		}

		private static bool ListShown()
		{
			return FormManager.GetInstance().GetTopForm() is GameForm && Canvas.GetInstance().GetTouchAreas().Any(t => (t.value & 0xFFFF0000) == 0x140000);
		}

		// Closes talks until the build list is back.
		private static void Close()
		{
			for (int i = 0; i < 20 && !ListShown(); i++) {
				GameDriver.Key(Def.KEY_ENTER);
				GameDriver.Frames(20);
			}
		}

		// Tab, then the list cell tapped twice (armed) and once more (picked on release).
		private static void Pick(int tab, int v)
		{
			Close();
			GameDriver.TapArea(0x150000 | tab);
			GameDriver.Frames(3);
			Close();
			var a = Canvas.GetInstance().GetTouchAreas().Last(t => t.value == (0x140000 | v));
			GameDriver.TapArea(a.value);
			GameDriver.TapArea(a.value);
			GameDriver.Frames(1);
			GameDriver.Tap(a.x + a.w / 2, a.y + a.h / 2);
			GameDriver.Frames(3);
		}

		[Fact]
		public void HabitatAreaIsPlacedFromTheListAndAFacilityOutsideAnAreaIsRefused()
		{
			EnterBuildOnFlatGround();
			Close();
			Assert.Contains("施設0", GameDriver.Screen());
			Pick(6, 2);
			Assert.Equal(2, GameForm.nowSetArea_);
			int x = GameForm.placeBlock_.arrayX_, y = GameForm.placeBlock_.arrayY_;
			GameDriver.TapArea(0x1C0001);
			GameDriver.Frames(5);
			Assert.Equal(2, GameForm.GetAreaKind(x, y));
			Assert.Contains("生息地を置きました", GameDriver.Screen());
			int money = main.AppData.GetInstance().GetMoney();
			Pick(0, 0);
			Assert.Equal(0, GameForm.select_);
			Assert.Contains("入場料", GameDriver.Screen());
			GameDriver.TapArea(0x1C0001);
			GameDriver.Frames(5);
			Assert.Contains("エリア内に設置できます", GameDriver.Screen());
			Assert.Equal(0, GameForm.allChips_.Size());
			Assert.Equal(money, main.AppData.GetInstance().GetMoney());
		}

		// A tap on the map while placing an area, then back to the park: the first drag pans the camera.
		[Fact]
		public void FirstDragAfterLeavingBuildModePansTheCamera()
		{
			EnterBuildOnFlatGround();
			Pick(6, 2);
			GameDriver.Tap(120, 140);
			GameDriver.Frames(3);
			GameDriver.Key(Def.KEY_SOFT2);
			GameDriver.Key(Def.KEY_SOFT2);
			Assert.Equal(0, GameForm.menuMode_);
			double x = GameForm.camX_;
			Canvas.Drag(150, 150, 120, 130);
			GameDriver.Frames(2);
			Assert.True(GameForm.camX_ >= x + 30, "" + GameForm.camX_);
		}

		[Fact]
		public void LockedFacilityOpensItsUnlockForm()
		{
			EnterBuildOnFlatGround();
			Pick(1, 5);
			var top = FormManager.GetInstance().GetTopForm() as SubForm;
			Assert.NotNull(top);
			Assert.Equal(SubForm.TYPE_CHIP_UNLOCK, top.type_);
			Assert.Equal(-1, GameForm.select_);
			GameDriver.Frames(1);
			Assert.Contains("お金 500", GameDriver.Screen());
			bool met = GameForm.CheckAchieveLockChip(main.AppData.GetTargetChip(5));
			GameDriver.Key(Def.KEY_ENTER);
			Assert.IsType<GameForm>(FormManager.GetInstance().GetTopForm());
			Assert.Equal(!met, GameForm.GetLockChip(5));
		}

		// Sort by rarity from the sort menu, rotate, then a facility on the flower bed's inner tile (tapped one tile up-right of the screen centre); the same tile again is refused.
		[Fact]
		public void FacilityIsSortedRotatedAndPlacedInsideAnArea()
		{
			EnterBuildOnFlatGround();
			GameForm.SetLockArea(3, false);
			Pick(6, 3);
			GameDriver.TapArea(0x1C0001);
			GameDriver.Frames(5);
			Close();
			GameDriver.TapArea(0x150000);
			GameDriver.Frames(3);
			Close();
			GameDriver.Key(Def.KEY_SOFT1);
			Assert.Contains("レア度順", GameDriver.Screen());
			GameDriver.TapArea(0x190002);
			GameDriver.Frames(3);
			Assert.Equal(2, GameForm.chipOrder[0]);
			Pick(0, 0);
			GameDriver.Key(Def.KEY_SOFT1);
			Assert.Equal(2, GameForm.nowSetChip_.dir_);
			int fee = GameForm.entranceFee_;
			GameDriver.Tap(120, 140 - 28 * GameForm.scale_ / 100);
			GameDriver.Frames(3);
			GameDriver.TapArea(0x1C0001);
			GameDriver.Frames(5);
			Assert.Equal(1, GameForm.allChips_.Size());
			Assert.Equal(fee + 1, GameForm.entranceFee_);
			Assert.Contains("施設がある所には設置できません", GameDriver.Screen());
			GameDriver.TapArea(0x1C0001);
			GameDriver.Frames(5);
			Assert.Equal(1, GameForm.allChips_.Size());
		}

		[Fact]
		public void LockedAreaIsUnlockedForItsMoney()
		{
			EnterBuildOnFlatGround();
			int money = main.AppData.GetInstance().GetMoney();
			Pick(6, 3);
			Assert.Equal(SubForm.TYPE_AREA_UNLOCK, (FormManager.GetInstance().GetTopForm() as SubForm).type_);
			GameDriver.Key(Def.KEY_ENTER);
			Assert.False(GameForm.GetLockArea(3));
			Assert.Equal(money - 5000, main.AppData.GetInstance().GetMoney());
		}

		// A road dragged three tiles along x from the screen centre, then confirmed by a tap: one dig point a tile.
		[Fact]
		public void RoadIsLaidByDragForItsDigPoints()
		{
			EnterBuildOnFlatGround();
			Pick(6, 10000);
			Assert.Contains("ここからドラッグ", GameDriver.Screen());
			int x = GameForm.setRoadStartX_, y = GameForm.setRoadStartY_, dig = GameForm.digPoint_;
			Canvas.Drag(120, 140, 176, 112);
			GameDriver.Frames(3);
			Assert.Equal(3, GameForm.needSetRoadDig);
			GameDriver.Tap(148, 126);
			GameDriver.Frames(3);
			Assert.Equal(dig - 3, GameForm.digPoint_);
			for (int i = 0; i < 3; i++) Assert.Equal(0, GameForm.GetRoadMap(x + i, y));
		}

		private static int DepthSum()
		{
			int sum = 0;
			for (int x = 0; x < 60; x++) for (int y = 0; y < 60; y++) sum += GameForm.depthMap_[x][y];
			return sum;
		}

		// Tab 4 lists the blocks held (0x20000|kind); a tap stacks one on the tapped tile; with none left a tap stacks nothing.
		[Fact]
		public void TerrainBlockIsStackedFromTheBlocksTab()
		{
			EnterBuildOnFlatGround();
			GameForm.haveBlockAll_[1] = 1;
			Close();
			GameDriver.TapArea(0x150004);
			GameDriver.Frames(3);
			Close();
			GameDriver.TapArea(0x20001);
			GameDriver.Frames(3);
			int depth = DepthSum();
			GameDriver.Tap(120, 140);
			GameDriver.Frames(3);
			Assert.Equal(0, GameForm.haveBlockAll_[1]);
			Assert.Equal(depth - 1, DepthSum());
			GameDriver.Tap(148, 126);
			GameDriver.Frames(3);
			Assert.Equal(depth - 1, DepthSum());
		}
	
		// Tab 5 (demolish): a tap on a facility asks, a held press (a drag that does not move) removes it for its dig cost; a block in an area is refused.
		[Fact]
		public void FacilityIsDemolishedForItsDigPoints()
		{
			EnterBuildOnFlatGround();
			GameForm.SetLockArea(3, false);
			Pick(6, 3);
			GameDriver.TapArea(0x1C0001);
			GameDriver.Frames(5);
			Pick(0, 0);
			int y = 140 - 28 * GameForm.scale_ / 100;
			GameDriver.Tap(120, y);
			GameDriver.Frames(3);
			GameDriver.TapArea(0x1C0001);
			GameDriver.Frames(5);
			Assert.Equal(1, GameForm.allChips_.Size());
			int dig = GameForm.digPoint_, cost = GameForm.allChips_.ElementAt(0).digCost_;
			GameDriver.Key(Def.KEY_SOFT2);
			Close();
			GameForm.SetMenuEnableFlag(6, true);
			GameDriver.TapArea(0x150005);
			GameDriver.Tap(120, y);
			GameDriver.Frames(3);
			Assert.Contains("この施設を回収しますか？", GameDriver.Screen());
			Canvas.Drag(120, y, 120, y);
			GameDriver.Frames(3);
			Assert.Equal(0, GameForm.allChips_.Size());
			Assert.Equal(dig - cost, GameForm.digPoint_);
			Canvas.Drag(120, y, 120, y);
			GameDriver.Frames(3);
			Assert.Contains("エリア内のブロックは壊せません", GameDriver.Screen());
			Assert.Equal(dig - cost, GameForm.digPoint_);
		}
	
		// A road dragged from inside a habitat area shows its reason and is not laid.
		[Fact]
		public void RoadOverAnAreaShowsItsReasonAndIsRefused()
		{
			EnterBuildOnFlatGround();
			Pick(6, 2);
			GameDriver.TapArea(0x1C0001);
			GameDriver.Frames(5);
			Pick(6, 10000);
			int dig = GameForm.digPoint_;
			Canvas.Drag(120, 140, 176, 112);
			GameDriver.Frames(3);
			Assert.True(GameForm.onAreaRoad_);
			Assert.Contains("エリア内のブロックは壊せません", GameDriver.Screen());
			GameDriver.Tap(148, 126);
			GameDriver.Frames(3);
			Assert.Equal(dig, GameForm.digPoint_);
		}
	}
}
