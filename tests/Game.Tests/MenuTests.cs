/*
 * Drives the booted game through its menus and camera by tapping touch areas by id or screen
 * point, pressing keys and reading the screen text back. A touch area's id carries its kind in the
 * upper bits and its index in the low bits, as OpenRow builds 0x1A0000 | main for a main button
 * and 0x1B0000 | row for a sub-menu row. Every test boots and starts a fresh park first, so no
 * test relies on another's screens.
 */
using System;
using Xunit;
using bririlin.unity.ui;
using bririlin.unity.util;
using form;

namespace Game.Tests
{
	public class MenuTests
	{
		// In the park: opens the main menu's button main (0..4) unless the menu is up, then its sub-menu row.
		private static void OpenRow(int main, int row)
		{
			// The main button is tapped only when a touch area with its exact id is present.
			if (Canvas.GetInstance().GetTouchAreas().Exists(t => t.value == (0x1A0000 | main))) {
				GameDriver.TapArea(0x1A0000 | main);
				GameDriver.Frames(2);
			}
			GameDriver.TapArea(0x1B0000 | row);
			GameDriver.Frames(2);
		}

		// Each row opens its list, also when tapped again after its window closed; taps inside a window act on it only.
		[Fact]
		public void InfoMenuListsVisitorsSpotsFacilitiesAndTheStatusTabs()
		{
			GameDriver.Boot();
			GameDriver.NewGame("ひまわり公園");
			string[] names = { "山田", "佐藤" };
			foreach (string n in names) {
				game.Human h = new game.Human();
				h.name_ = n;
				GameForm.allHumans_.AddElement(h);
			}
			GameForm.allChips_.AddElement(new data.Chip(5, 20, 21));
			// The humans and chip go into static lists shared by every test, so the finally block
			// empties them even when an assertion fails.
			try {
				OpenRow(3, 0);
				string s = GameDriver.Screen();
				Assert.Contains("お客一覧 2", s);
				Assert.Contains("山田", s);
				Assert.Contains("佐藤", s);
				// SOFT2 closes each list so that the next sub-menu row can be tapped from the menu
				// itself.
				GameDriver.Key(Def.KEY_SOFT2);
				GameDriver.TapArea(0x1B0004);
				GameDriver.Frames(2);
				Assert.Contains("スポット 2", GameDriver.Screen());
				GameDriver.Key(Def.KEY_SOFT2);
				GameDriver.TapArea(0x1B0001);
				GameDriver.Frames(2);
				Assert.Contains("施設5", GameDriver.Screen());
				GameDriver.Key(Def.KEY_SOFT2);
				// The menu form is held here so that, once the status window closes, the test can
				// check this same form is back on top.
				var menu = FormManager.GetInstance().GetTopForm();
				GameDriver.TapArea(0x1B0003);
				GameDriver.Frames(2);
				Assert.Contains("所持金 ", GameDriver.Screen());
				Assert.Contains("運動 ", GameDriver.Screen());
				// taps below the tab row, over the rows お客一覧 and 所持ｱｲﾃﾑ under the window, change no tab
				GameDriver.Tap(140, 130);
				GameDriver.Tap(120, 200);
				Assert.Contains("所持金 ", GameDriver.Screen());
				// the second tab lists the visitors
				GameDriver.Tap(120, 100);
				GameDriver.Frames(1);
				Assert.Contains("佐藤", GameDriver.Screen());
				Assert.DoesNotContain("所持金", GameDriver.Screen());
				GameDriver.Key(Def.KEY_SOFT2);
				GameDriver.Frames(2);
				Assert.Same(menu, FormManager.GetInstance().GetTopForm());
				GameDriver.TapArea(0x1B0003);
				GameDriver.Frames(2);
				Assert.Contains("所持金 ", GameDriver.Screen());
			}
			finally {
				GameForm.allHumans_.RemoveAllElements();
				GameForm.allChips_.RemoveAllElements();
			}
		}

		[Fact]
		public void SystemMenuSetsVolumesTurnsManualPagesAndQuits()
		{
			GameDriver.Boot();
			GameDriver.NewGame("ひまわり公園");
			OpenRow(4, 1);
			Assert.Contains("効果音", GameDriver.Screen());
			GameDriver.Key(Def.KEY_DOWN);
			GameDriver.Key(Def.KEY_DOWN);
			// sysSave_.ints[3] holds the music level and the player volume is that level times 51:
			// a level of 4 goes to 3 on LEFT and plays at 153.
			int bgm = main.AppData.GetInstance().sysSave_.ints[3];
			GameDriver.Key(Def.KEY_LEFT);
			Assert.Equal(bgm - 1, main.AppData.GetInstance().sysSave_.ints[3]);
			Assert.Equal((bgm - 1) * 51, SoundPlayer.GetInstance().GetVolume(0));
			GameDriver.Key(Def.KEY_DOWN);
			// Eight RIGHT presses overshoot on purpose: the effect level stops at 5, which is 5 *
			// 51 = 255.
			for (int i = 0; i < 8; i++) {
				GameDriver.Key(Def.KEY_RIGHT);
			}
			Assert.Equal(5, main.AppData.GetInstance().sysSave_.ints[4]);
			Assert.Equal(255, SoundPlayer.GetInstance().GetVolume(1));
			GameDriver.Key(Def.KEY_SOFT2);
			OpenRow(4, 2);
			Assert.Contains("遊び方 1/", GameDriver.Screen());
			// LEFT on the first manual page stays on page 1 rather than wrapping.
			GameDriver.Key(Def.KEY_LEFT);
			Assert.Contains("遊び方 1/", GameDriver.Screen());
			GameDriver.Key(Def.KEY_RIGHT);
			Assert.Contains("遊び方 2/", GameDriver.Screen());
			GameDriver.Key(Def.KEY_SOFT2);
			OpenRow(4, 3);
			Assert.Contains("ゲームを終了します", GameDriver.Screen());
			// RIGHT then ENTER takes the prompt's other choice, which closes it and leaves the
			// game running; the next ENTER opens the prompt again.
			GameDriver.Key(Def.KEY_RIGHT);
			GameDriver.Key(Def.KEY_ENTER);
			GameDriver.Frames(2);
			Assert.DoesNotContain("ゲームを終了します", GameDriver.Screen());
			GameDriver.Key(Def.KEY_ENTER);
			Assert.Contains("ゲームを終了します", GameDriver.Screen());
			// PressKey only queues the key; the next frames run the quit, after which further
			// frames throw.
			Canvas.PressKey(Def.KEY_ENTER);
			Assert.Throws<InvalidOperationException>(() => GameDriver.Frames(3));
		}

		[Fact]
		public void DragPansTheCameraAndPinchZooms()
		{
			GameDriver.Boot();
			GameDriver.NewGame("ひまわり公園");
			double x = GameForm.camX_, y = GameForm.camY_;
			// The finger moves 30 left and 20 up, and the camera moves at least that far the other
			// way.
			Canvas.Drag(150, 150, 120, 130);
			GameDriver.Frames(2);
			Assert.True(GameForm.camX_ >= x + 30 && GameForm.camY_ >= y + 20, GameForm.camX_ + "," + GameForm.camY_);
			int scale = GameForm.scale_;
			// A positive pinch distance zooms in; the negative one, twice as large, ends below the
			// starting scale.
			Canvas.Pinch(120, 140, 80);
			GameDriver.Frames(1);
			Assert.True(GameForm.scale_ > scale, "" + GameForm.scale_);
			Canvas.Pinch(120, 140, -160);
			GameDriver.Frames(1);
			Assert.True(GameForm.scale_ < scale, "" + GameForm.scale_);
		}

		[Fact]
		public void MenuBarButtonHidesAndShowsTheMainButtonsAndTheBottomInfo()
		{
			GameDriver.Boot();
			GameDriver.NewGame("ひまわり公園");
			GameDriver.Tap(120, 140);
			GameDriver.Frames(1);
			Assert.Contains("ブロック", GameDriver.Screen());
			// The same id toggles the bottom info, so two taps bring it back.
			GameDriver.TapArea(0x170000);
			GameDriver.Frames(1);
			Assert.False(GameForm.bottomInfoShow_);
			GameDriver.TapArea(0x170000);
			GameDriver.Frames(1);
			Assert.True(GameForm.bottomInfoShow_);
			// Main button 3's touch area is the witness for the main buttons being shown or
			// hidden.
			GameDriver.TapArea(0x1D0001);
			GameDriver.Frames(1);
			Assert.False(GameForm.menuOnOff_);
			Assert.DoesNotContain(Canvas.GetInstance().GetTouchAreas(), t => t.value == 0x1A0003);
			GameDriver.TapArea(0x1D0000);
			GameDriver.Frames(1);
			Assert.True(GameForm.menuOnOff_);
			Assert.Contains(Canvas.GetInstance().GetTouchAreas(), t => t.value == 0x1A0003);
		}
	}
}
