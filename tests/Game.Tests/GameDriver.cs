using System;
using System.IO;
using System.Linq;
using bririlin.unity.form;
using bririlin.unity.ui;

namespace Game.Tests
{
	/// <summary>Plays the game as the Player does: main.Main through the stand-ins, frame by frame.</summary>
	public static class GameDriver
	{
		/// <summary>Starts main.Main on an empty save folder of its own and runs to the title.</summary>
		public static void Boot()
		{
			string dir = Path.Combine(Path.GetTempPath(), "park-tests-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			Environment.SetEnvironmentVariable("PARK_SAVE_DIR", dir);
			Dialog.Answers.Clear();
			dalviren.panel.MainPanel.Clear();
			// One process plays every test: the system save is read again from the new folder.
			main.AppData.GetInstance().LoadSystem();
			IApplication.Start(new main.Main());
			Frames(5);
		}

		public static void Frames(int n)
		{
			for (int i = 0; i < n; i++) {
				if (!IApplication.Frame()) {
					throw new InvalidOperationException("the game has ended");
				}
			}
		}

		public static void Key(int mask)
		{
			Canvas.PressKey(mask);
			Frames(2);
		}

		public static void Tap(int x, int y)
		{
			Canvas.Tap(x, y);
			Frames(1);
		}

		/// <summary>Taps the middle of the touch area whose id is value.</summary>
		public static void TapArea(int value)
		{
			var a = Canvas.GetInstance().GetTouchAreas().Last(t => t.value == value);
			Tap(a.x + a.w / 2, a.y + a.h / 2);
		}

		/// <summary>The strings drawn in the last frame, one a line.</summary>
		public static string Screen()
		{
			return string.Join("\n", Graphics.Drawn.Select(s => s.Text));
		}

		/// <summary>From the title: slot 1, empty, new game named name; runs into the park.</summary>
		public static void NewGame(string name)
		{
			Key(Def.KEY_ENTER);
			Key(Def.KEY_ENTER);
			dalviren.panel.MainPanel.Answer(name);
			Frames(20);
		}
	}
}
