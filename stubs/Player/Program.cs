// Stand-in for the Unity player: creates main.Main, runs its lifecycle frame by frame, feeds it the
// input read from standard input (one command a line) and prints what the screen shows.
using System;
using System.Text;
using bririlin.unity.form;
using bririlin.unity.surface;
using bririlin.unity.ui;

namespace Player
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			Console.OutputEncoding = Encoding.UTF8;
			Dialog.Asker = AskDialog;
			IApplication.Start(new main.Main());
			string line;
			while ((line = Console.ReadLine()) != null) {
				if (!Run(line.Trim())) {
					break;
				}
			}
			return 0;
		}

		/// <summary>Runs one command; false when the game has ended or the player quits.</summary>
		private static bool Run(string line)
		{
			string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (w.Length == 0 || w[0].StartsWith("#")) {
				return true;
			}
			int words = w[0] == "drag" ? 5 : w[0] == "touch" ? 3 : w[0] == "pinch" ? 4 : w[0] == "frames" || w[0] == "key" || w[0] == "answer" ? 2 : 1;
			if (w.Length < words) {
				Console.WriteLine("? missing argument in: " + line);
				return true;
			}
			try {
				switch (w[0]) {
				case "frames":
					return Frames(int.Parse(w[1]));
				case "key":
					Canvas.PressKey(KeyMask(w[1]));
					return Frames(2);
				case "touch":
					Canvas.Tap(int.Parse(w[1]), int.Parse(w[2]));
					return Frames(1);
				case "drag":
					Canvas.Drag(int.Parse(w[1]), int.Parse(w[2]), int.Parse(w[3]), int.Parse(w[4]));
					return Frames(1);
				case "pinch":
					Canvas.Pinch(int.Parse(w[1]), int.Parse(w[2]), int.Parse(w[3]));
					return Frames(1);
				case "text":
					dalviren.panel.MainPanel.Answer(line.Length > 5 ? line.Substring(5) : "");
					return Frames(1);
				case "answer":
					Dialog.Answers.Enqueue(int.Parse(w[1]));
					return Frames(1);
				case "screen":
					PrintScreen();
					return true;
				case "quit":
					return false;
				}
				Console.WriteLine("? unknown command: " + w[0]);
			} catch (FormatException) {
				Console.WriteLine("? bad number in: " + line);
			}
			return true;
		}

		/// <summary>
		/// Frames run only when a command asks for them: each input command runs one or two frames
		/// (`frames N` runs N), and the player stops at the first frame that reports the game
		/// ended. Unity, by contrast, keeps running frames in real time whether or not input
		/// arrives.
		/// </summary>
		private static bool Frames(int n)
		{
			for (int i = 0; i < n; i++) {
				if (!IApplication.Frame()) {
					Console.WriteLine("(the game has ended)");
					return false;
				}
			}
			return true;
		}

		private static int KeyMask(string name)
		{
			switch (name) {
			case "left": return Def.KEY_LEFT;
			case "up": return Def.KEY_UP;
			case "right": return Def.KEY_RIGHT;
			case "down": return Def.KEY_DOWN;
			case "select": return Def.KEY_ENTER;
			case "soft1": return Def.KEY_SOFT1;
			case "soft2": return Def.KEY_SOFT2;
			}
			int d = int.Parse(name);
			if (d < 0 || d > 9) {
				throw new FormatException();
			}
			return 1 << d;
		}

		private static void PrintScreen()
		{
			Console.WriteLine("-- strings --");
			foreach (Graphics.DrawnString s in Graphics.Drawn) {
				Console.WriteLine(s.ToString());
			}
			Console.WriteLine("-- touch areas --");
			foreach (TouchComponent t in Canvas.GetInstance().GetTouchAreas()) {
				Console.WriteLine(t.value.ToString("X") + " " + t.x + "," + t.y + " " + t.w + "x" + t.h);
			}
		}

		/// <summary>A dialog waits for the player: show it and take `answer N` from the input.</summary>
		private static int AskDialog(Dialog d)
		{
			Console.WriteLine("-- dialog: " + d.GetTitle() + " --");
			Console.WriteLine(d.GetText());
			string[] b = d.GetButtons();
			for (int i = 0; i < b.Length; i++) {
				Console.WriteLine("[" + (i + 1) + "] " + b[i]);
			}
			string line;
			while ((line = Console.ReadLine()) != null) {
				string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
				if (w.Length == 2 && w[0] == "answer" && int.TryParse(w[1], out int n)) {
					return n;
				}
				if (w.Length == 1 && w[0] == "screen") {
					PrintScreen();
				} else if (w.Length > 0) {
					Console.WriteLine("? a dialog waits: answer N");
				}
			}
			return 0;
		}
	}
}
