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
			for (int i = 0; i < 40 && !(FormManager.GetInstance().GetTopForm() is GameForm); i++) {
				GameDriver.Key(Def.KEY_ENTER);
			}
		}

		// A cell of the make window's list: tapped twice it is made ready, the third tap's release drops it.
		private static void DropIntoMakeWindow(int kind)
		{
			var a = Canvas.GetInstance().GetTouchAreas().Last(t => t.value == (0x140000 | kind));
			for (int i = 0; i < 3; i++) {
				GameDriver.Tap(a.x + 30, a.y + 30);
			}
			GameDriver.Frames(60);
		}

		[Fact]
		public void ABlockInTheMakeWindowAbsorbsADroppedItemAndEvolvesByTheSummedElements()
		{
			NewPark();
			GameForm.SetMenuEnableFlag(4, true);
			System.Array.Clear(GameForm.haveItemAll_);
			GameForm.AddHaveItem(0, 1);
			GameForm.AddHaveItem(1, 1);
			// 行動 -> 改良, tab 6 lists the held items
			GameDriver.TapArea(0x1A0002);
			GameDriver.Frames(2);
			GameDriver.TapArea(0x1B0002);
			GameDriver.Frames(3);
			GameDriver.TapArea(0x150006);
			GameDriver.Frames(2);
			// no list brings a block in: block 1 (water, rare 1) is put where the drops fall
			var sf = (SubForm)FormManager.GetInstance().GetTopForm();
			sf.SetShootX(151);
			sf.AddMakeUseObject(new data.Block(1));
			GameDriver.Frames(20);
			// item 0 (nature) falls on it: alone block 1 would reach block 11's row, with nature block 5's
			DropIntoMakeWindow(0);
			Assert.Equal(1, SubForm.makeUseObject_.Size());
			float[] keeper = SubForm.makeUseObject_.ElementAt(0);
			Assert.Equal(0, (int)keeper[0]);
			Assert.Equal(5, (int)keeper[1]);
			// item 1 falls on the evolved block: nature and water still reach block 5, no new form
			DropIntoMakeWindow(1);
			Assert.Equal(1, SubForm.makeUseObject_.Size());
			Assert.Equal(5, (int)SubForm.makeUseObject_.ElementAt(0)[1]);
		}
	}
}
