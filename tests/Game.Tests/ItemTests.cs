using System.Linq;
using Xunit;
using bririlin.unity.ui;
using form;

namespace Game.Tests
{
	public class ItemTests
	{
		private static void NewPark()
		{
			GameDriver.Boot();
			GameDriver.NewGame("ひまわり公園");
			GameDriver.CloseForms();
		}

		// 行動 -> 改良, tab 4 lists the held blocks: each dropped enters the window and is held no more.
		// Block 0 falls on block 1 (water) and merges into it: with block 0's nature the summed elements reach block 5's row.
		[Fact]
		public void HeldBlocksDroppedInTheMakeWindowMergeAndEvolveByTheSummedElements()
		{
			NewPark();
			GameForm.SetMenuEnableFlag(4, true);
			GameForm.AddHaveBlock(0, 1);
			GameForm.AddHaveBlock(1, 1);
			GameDriver.TapArea(0x1A0002);
			GameDriver.Frames(2);
			GameDriver.TapArea(0x1B0002);
			GameDriver.Frames(3);
			GameDriver.TapArea(0x150004);
			GameDriver.Frames(2);
			Assert.Contains(main.AppData.blockData_[0].name_, GameDriver.Screen());
			Assert.Contains(main.AppData.blockData_[1].name_, GameDriver.Screen());
			GameDriver.DropIntoMakeWindow(1);
			Assert.Equal(1, SubForm.makeUseObject_.Size());
			Assert.Equal(0, GameForm.haveBlockAll_[1]);
			GameDriver.DropIntoMakeWindow(0);
			Assert.Equal(0, GameForm.haveBlockAll_[0]);
			Assert.Equal(1, SubForm.makeUseObject_.Size());
			float[] keeper = SubForm.makeUseObject_.ElementAt(0);
			Assert.Equal(0, (int)keeper[0]);
			Assert.Equal(5, (int)keeper[1]);
		}

		[Fact]
		public void AnItemPickedInTheHaveItemListIsBuriedInTheTappedBlock()
		{
			NewPark();
			GameForm.allBlock_[2][40][4].SetKind(5);	// サボテン, on the flat base beside the entrance: cannot be buried in
			System.Array.Clear(GameForm.haveItemAll_);
			GameForm.AddHaveItem(2, 1);
			GameForm.AddHaveItem(7, 2);
			// 情報 -> 所持ｱｲﾃﾑ, down to the second row, select
			GameDriver.TapArea(0x1A0003);
			GameDriver.Frames(2);
			GameDriver.TapArea(0x1B0002);
			GameDriver.Frames(2);
			Assert.Contains("アイテム7", GameDriver.Screen());
			GameDriver.Key(Def.KEY_DOWN);
			GameDriver.Key(Def.KEY_ENTER);
			Assert.IsType<GameForm>(FormManager.GetInstance().GetTopForm());
			Assert.Equal(7, GameForm.buryItemNow_.kind_);
			GameDriver.Frames(5);
			Assert.Contains("どこに埋めますか？", GameDriver.Screen());
			// the first tap points the cursor at the cactus, the second would bury
			GameDriver.TapBlock(2, 40);
			Assert.Contains("埋められないブロックです", GameDriver.Screen());
			GameDriver.TapBlock(2, 40);
			Assert.Null(GameForm.allBlock_[2][40][4].buryItem_);
			Assert.Equal(2, GameForm.haveItemAll_[7]);
			Assert.NotNull(GameForm.buryItemNow_);
			GameDriver.TapBlock(3, 40);
			GameDriver.TapBlock(3, 40);
			Assert.Equal(7, GameForm.allBlock_[3][40][4].buryItem_.kind_);
			Assert.Equal(1, GameForm.haveItemAll_[7]);
			Assert.Null(GameForm.buryItemNow_);
		}
	}
}
