using System.Linq;
using Xunit;
using bririlin.unity.ui;
using form;

namespace Game.Tests
{
	public class BuildTests
	{
		// The seed is the new game's dice; the park is shown once its opening windows are closed.
		private static void EnterPark(int seed = 1)
		{
			GameDriver.Boot();
			main.AppData.random_.SetSeed(seed);
			GameDriver.NewGame("ひまわり公園");
			GameForm.menuMode_ = 0;
			GameDriver.Frames(2);
			for (int i = 0; i < 20 && !Canvas.GetInstance().GetTouchAreas().Any(t => t.value == 0x1A0000); i++) {
				GameDriver.Key(Def.KEY_ENTER);
				GameDriver.Frames(20);
			}
		}

		private static void EnterBuild()
		{
			GameDriver.TapArea(0x1A0000);
			GameDriver.Frames(60);
		}

		// The camera is panned to the flat ground beside the entrance before build mode.
		private static void EnterBuildOnFlatGround(int seed = 1)
		{
			EnterPark(seed);
			GameDriver.PanToFlatGround();
			EnterBuild();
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

		// Tab, then the list cell tapped twice (armed) and once more (picked on release); with unlock, a locked one's unlock form is confirmed (its money paid) and the armed cell tapped again.
		private static void Pick(int tab, int v, bool unlock = false)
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
			if (unlock && FormManager.GetInstance().GetTopForm() is SubForm) {
				GameDriver.Key(Def.KEY_ENTER);
				GameDriver.Tap(a.x + a.w / 2, a.y + a.h / 2);
				GameDriver.Frames(3);
			}
		}

		[Fact]
		public void HabitatAreaIsPlacedFromTheListAndAFacilityOutsideAnAreaIsRefused()
		{
			EnterBuildOnFlatGround();
			Close();
			Assert.Contains("施設0", GameDriver.Screen());
			Pick(6, 4);
			Assert.Equal(4, GameForm.nowSetArea_);
			int x = GameForm.placeBlock_.arrayX_, y = GameForm.placeBlock_.arrayY_;
			GameDriver.TapArea(0x1C0001);
			GameDriver.Frames(5);
			Assert.Equal(4, GameForm.GetAreaKind(x, y));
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
			GameDriver.Key(Def.KEY_ENTER);
			Assert.IsType<GameForm>(FormManager.GetInstance().GetTopForm());
			Assert.False(GameForm.GetLockChip(5));
		}

		// The place button, then back to the list where the pick stays (a second placement of the same, or a tool).
		private static void Place()
		{
			GameDriver.TapArea(0x1C0001);
			GameDriver.Frames(5);
			if (GameForm.select_ >= 0) {
				GameDriver.Key(Def.KEY_SOFT2);
			}
		}

		// 施設3 and 施設15 (rare 0), 施設7 (rare 1) and 施設11 (rare 2), each unlocked in play (施設3 from the start, the others for their money): picked, its tile tapped, then the place button.
		[Fact]
		public void FacilitiesOfEveryRarityArePlacedOnceUnlocked()
		{
			EnterBuildOnFlatGround();
			int[] kinds = { 3, 15, 7, 11 };
			int[][] taps = { new[] { 92, 126 }, new[] { 148, 126 }, new[] { 148, 154 }, new[] { 92, 154 } };
			for (int i = 0; i < kinds.Length; i++) {
				Pick(3, kinds[i], true);
				GameDriver.Tap(taps[i][0], taps[i][1]);
				GameDriver.Frames(3);
				Place();
				Assert.Equal(i + 1, GameForm.allChips_.Size());
				Assert.Equal(kinds[i], GameForm.allChips_.LastElement().kind_);
			}
		}

		// The relocate tool (value 1) picks up 施設3 from its tile, and it is placed one tile over; then each area of the list (広場, 草むら, 池, 花畑, this one unlocked for its money) is placed at the screen centre and taken away by the remove tool (value 0), its id leaving the list of areas.
		[Fact]
		public void EachAreaIsPlacedFromTheListAndTheToolsRemoveAndRelocate()
		{
			EnterBuildOnFlatGround();
			Pick(3, 3);
			GameDriver.Tap(148, 154);
			GameDriver.Frames(3);
			Place();
			int pid = GameForm.allChips_.ElementAt(0).productId_;
			Pick(6, 1);
			Assert.Contains("配置換えする施設を選んでください。", GameDriver.Screen());
			GameDriver.Frames(5);
			GameDriver.Tap(148, 154);
			GameDriver.Frames(3);
			Assert.Equal(3, GameForm.select_);
			Assert.Equal(pid, GameForm.replaceChipPID_);
			GameDriver.Tap(92, 154);
			GameDriver.Frames(3);
			Place();
			Assert.Equal(1, GameForm.allChips_.Size());
			Assert.Equal(1, (int)GameForm.allChips_.ElementAt(0).x_);
			foreach (int kind in new[] { 2, 3, 4, 5 }) {
				Pick(6, kind, true);
				Assert.Equal(kind, GameForm.nowSetArea_);
				Place();
				Assert.Equal(kind, GameForm.GetAreaKind(2, 52));
				Pick(6, 0);
				Assert.Contains("撤去するエリアを選んでください。エリア上の施設も撤去されます。", GameDriver.Screen());
				Place();
				Assert.Equal(-1, GameForm.GetAreaKind(2, 52));
				Assert.Equal(0, GameForm.nowExistAreaProductId_.Size());
			}
		}

		// Three new games in a row, each on other dice: a road is laid from the flat ground beside the entrance eight tiles along x, over the random terrain; back in build mode, 池 and 花畑 (unlocked for its money), each moved there by a tap, are placed on the flat ground beside it.
		[Fact]
		public void EveryNewGameHasFlatGroundForAreasAndARoadCrossesItsTerrain()
		{
			foreach (int seed in new[] { 1, 2, 3 }) {
				EnterBuildOnFlatGround(seed);
				Pick(6, 10000);
				Canvas.Drag(120, 140, 344, 28);
				GameDriver.Frames(3);
				GameDriver.Tap(176, 112);
				GameDriver.Frames(3);
				for (int x = 2; x <= 10; x++) {
					Assert.Equal(0, GameForm.GetRoadMap(x, 52));
				}
				GameDriver.Key(Def.KEY_SOFT2);
				GameDriver.TapArea(0x1A0000);
				GameDriver.Frames(60);
				Pick(6, 4);
				GameDriver.Tap(64, 140);
				GameDriver.Frames(3);
				Place();
				Pick(6, 5, true);
				GameDriver.Tap(8, 84);
				GameDriver.Frames(3);
				Place();
				Assert.Equal(4, GameForm.GetAreaKind(2, 50));
				Assert.Equal(5, GameForm.GetAreaKind(3, 47));
			}
		}

		// Sort by rarity from the sort menu, rotate, then a facility on the flower bed's inner tile (tapped one tile up-right of the screen centre); the same tile again is refused.
		[Fact]
		public void FacilityIsSortedRotatedAndPlacedInsideAnArea()
		{
			EnterBuildOnFlatGround();
			GameForm.SetLockArea(5, false);
			Pick(6, 5);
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
			Pick(6, 5);
			Assert.Equal(SubForm.TYPE_AREA_UNLOCK, (FormManager.GetInstance().GetTopForm() as SubForm).type_);
			GameDriver.Key(Def.KEY_ENTER);
			Assert.False(GameForm.GetLockArea(5));
			Assert.Equal(money - 5000, main.AppData.GetInstance().GetMoney());
		}

		// A road dragged from the screen centre two tiles along x and one along y is laid along x, three tiles, then confirmed by a tap: one dig point a tile laid. With two points left, a plan of three new tiles (from the road's start three tiles along -y) shows the shortage and a tap lays nothing.
		[Fact]
		public void RoadIsLaidByDragForItsDigPoints()
		{
			EnterBuildOnFlatGround();
			Pick(6, 10000);
			Assert.Contains("ここからドラッグ", GameDriver.Screen());
			int x = GameForm.setRoadStartX_, y = GameForm.setRoadStartY_, dig = GameForm.digPoint_;
			Canvas.Drag(120, 140, 204, 126);
			GameDriver.Frames(3);
			Assert.Equal(3, GameForm.needSetRoadDig);
			GameDriver.Tap(148, 126);
			GameDriver.Frames(3);
			Assert.Equal(dig - 3, GameForm.digPoint_);
			for (int i = 0; i < 3; i++) Assert.Equal(0, GameForm.GetRoadMap(x + i, y));
			Assert.Equal(-1, GameForm.GetRoadMap(x + 2, y + 1));
			GameForm.digPoint_ = 2;
			GameDriver.Tap(120, 140);
			GameDriver.Frames(3);
			Canvas.Drag(120, 140, 36, 98);
			GameDriver.Frames(3);
			Assert.Contains("掘ﾎﾟｲﾝﾄが足りません", GameDriver.Screen());
			GameDriver.Tap(64, 112);
			GameDriver.Frames(3);
			Assert.Equal(2, GameForm.digPoint_);
			for (int i = 1; i < 4; i++) Assert.Equal(-1, GameForm.GetRoadMap(x, y - i));
		}

		// The tile at the screen's centre is dug down to its bottom block (the dig button, as menu flag 6 lets it show; its first press shows a talk); a road dragged from it two tiles along x takes that last block and is laid on the two other tiles.
		[Fact]
		public void RoadOverACellsLastBlockIsLaidOnTheOtherCells()
		{
			EnterPark();
			GameForm.SetMenuEnableFlag(6, true);
			GameDriver.PanToFlatGround();
			for (int i = 0; i < 2; i++) {
				GameDriver.Tap(120, 140);
				GameDriver.Frames(3);
				GameDriver.TapArea(0x130001);
				GameDriver.Frames(5);
				GameDriver.CloseForms();
			}
			Assert.Null(GameForm.allBlock_[2][52][4]);
			EnterBuild();
			Pick(6, 10000);
			Canvas.Drag(120, 140, 176, 112);
			GameDriver.Frames(3);
			GameDriver.Tap(148, 126);
			GameDriver.Frames(3);
			Assert.Equal(-1, GameForm.GetRoadMap(2, 52));
			Assert.Equal(0, GameForm.GetRoadMap(3, 52));
			Assert.Equal(0, GameForm.GetRoadMap(4, 52));
		}

		// 草むら picked while the screen's centre is off the map (dragged away before build mode) targets nothing; the map dragged back to the flat ground, a tapped tile shows the question and the place button puts it there.
		[Fact]
		public void AreaPickedOffTheMapIsPlacedOnceTheMapIsDraggedBack()
		{
			EnterPark();
			for (int i = 0; i < 3; i++) {
				Canvas.Drag(200, 200, 20, 20);
				GameDriver.Frames(10);
			}
			EnterBuild();
			Pick(6, 3);
			Assert.Equal(3, GameForm.nowSetArea_);
			int[][] back = { new[] { 20, 20, 200, 200 }, new[] { 20, 20, 200, 200 }, new[] { 20, 20, 200, 200 }, new[] { 20, 260, 200, 20 }, new[] { 20, 250, 133, 20 } };
			foreach (int[] d in back) {
				Canvas.Drag(d[0], d[1], d[2], d[3]);
				GameDriver.Frames(10);
			}
			GameDriver.Tap(64, 140);
			GameDriver.Frames(3);
			Assert.Contains("ここに設置しますか？", GameDriver.Screen());
			int x = GameForm.placeBlock_.arrayX_, y = GameForm.placeBlock_.arrayY_;
			GameDriver.TapArea(0x1C0001);
			GameDriver.Frames(5);
			Assert.Equal(3, GameForm.GetAreaKind(x, y));
		}

		// The whole map let in (as ﾌﾗｸﾞ全追加 does) and opened, 草むら tapped onto the flat ground's top row would reach past the map's edge: the out-of-area reason shows in place of the place button, and a second tap puts nothing.
		[Fact]
		public void AreaReachingPastTheMapsEdgeIsRefused()
		{
			EnterPark();
			GameForm.RESTRICT_AREA_X = 60;
			GameForm.RESTRICT_AREA_Y = 0;
			GameForm.FirstOpenMapSet();
			EnterBuild();
			Pick(6, 3);
			GameDriver.TapBlock(0, 1);
			GameDriver.Frames(20);
			Assert.Contains("領域外にエリアは設定できません", GameDriver.Screen());
			Assert.DoesNotContain(Canvas.GetInstance().GetTouchAreas(), t => t.value == 0x1C0001);
			GameDriver.TapBlock(0, 1);
			GameDriver.Frames(5);
			Assert.Equal(-1, GameForm.GetAreaKind(0, 1));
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
			GameForm.SetLockArea(5, false);
			Pick(6, 5);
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
			Pick(6, 4);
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
