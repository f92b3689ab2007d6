using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using System.Runtime.CompilerServices;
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
			Restart();
		}

		/// <summary>Quits and starts the game again on the same save folder, as a new run of the Player.</summary>
		public static void Restart()
		{
			Dialog.Answers.Clear();
			dalviren.panel.MainPanel.Clear();
			ResetGame();
			// The same map and visitors every run: the game's dice start from one seed, and so do
			// the odds (RandPer) and the park's arrivals, which roll on dice of their own.
			main.AppData.random_.SetSeed(1);
			IApplication.Start(new main.Main());
			main.AppData.GetInstance().random.SetSeed(1);
			main.AppData.GetInstance().frmGame_.random_.SetSeed(1);
			Frames(5);
		}

		/// <summary>
		/// One process plays every test, and the game keeps its state in statics: they are set back
		/// as a new process finds them (zeroed, then each class's static initialiser run again), so
		/// that AppData loads anew from the test's own save folder.
		/// </summary>
		private static void ResetGame()
		{
			Type[] types = typeof(main.Main).Assembly.GetTypes().Where(t => !t.ContainsGenericParameters).ToArray();
			foreach (Type t in types) {
				RuntimeHelpers.RunClassConstructor(t.TypeHandle);
			}
			var fields = types.SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				.Where(f => !f.IsLiteral && !f.IsInitOnly).ToList();
			foreach (FieldInfo f in fields) {
				f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
			}
			// An initialiser that reads another class's statics runs again once that class has its own.
			var left = types.Where(t => t.TypeInitializer != null).ToList();
			for (int pass = 0; pass < 5 && left.Count > 0; pass++) {
				left = left.Where(t => !RunInitializer(t)).ToList();
			}
			// An initialiser may have asked for AppData before the others were back: it starts anew,
			// and no class keeps that early one.
			foreach (FieldInfo f in fields.Where(f => f.FieldType == typeof(main.AppData))) {
				f.SetValue(null, null);
			}
		}

		private static bool RunInitializer(Type t)
		{
			DynamicMethod m = new DynamicMethod("reinit", null, Type.EmptyTypes, t.Module, true);
			ILGenerator il = m.GetILGenerator();
			il.Emit(OpCodes.Call, t.TypeInitializer);
			il.Emit(OpCodes.Ret);
			try {
				m.Invoke(null, null);
				return true;
			} catch (TargetInvocationException) {
				return false;
			}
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

		/// <summary>The camera is put over block (bx, by) and the screen is tapped where GetBlock finds its top (as DigTests).</summary>
		public static void TapBlock(int bx, int by)
		{
			int i = form.GameForm.depthMap_[bx][by], ofs = (6 - i) * 5;
			int x = 28 * (bx + by + 1) - form.GameForm.SAVE_DATA_EX_GAMESPEED;
			int y = 14 * (by - bx) + 5 * i + 6 + ofs - ofs / 2;
			form.GameForm.camX_ = x - 120 * 100 / form.GameForm.scale_;
			form.GameForm.camY_ = y - (150 - form.GameForm.VIEW_Y) * 100 / form.GameForm.scale_;
			Tap(120, 150);
			Frames(2);
		}

		/// <summary>Two drags pan the camera from the start until the screen's centre is on block (2, 52), on the flat ground that the start leaves beside its random terrain (x 0-4).</summary>
		public static void PanToFlatGround()
		{
			Canvas.Drag(100, 140, 193, 140);
			Frames(10);
			Canvas.Drag(120, 200, 120, 110);
			Frames(10);
		}

		/// <summary>Presses select (closing talks, bringing the build list back) until the touch area of value shows.</summary>
		public static void SelectUntil(int value)
		{
			for (int i = 0; i < 20 && !Canvas.GetInstance().GetTouchAreas().Any(t => t.value == value); i++) {
				Key(Def.KEY_ENTER);
				Frames(20);
			}
		}

		/// <summary>Presses select until the park itself is on top again (talks and pop-ups closed).</summary>
		public static void CloseForms()
		{
			for (int i = 0; i < 40 && !(form.FormManager.GetInstance().GetTopForm() is form.GameForm); i++) {
				Key(Def.KEY_ENTER);
			}
		}

		/// <summary>行動 -> 合成, the first candidate (小さな爆弾) chosen and composed; its window stays open.</summary>
		public static void ComposeFirstItem()
		{
			TapArea(0x1A0002);
			Frames(2);
			TapArea(0x1B0003);
			Frames(2);
			Key(Def.KEY_ENTER);
			Key(Def.KEY_ENTER);
		}

		/// <summary>A cell of the make window's list: tapped twice it is made ready, the third tap's release drops it.</summary>
		public static void DropIntoMakeWindow(int kind)
		{
			var a = Canvas.GetInstance().GetTouchAreas().Last(t => t.value == (0x140000 | kind));
			for (int i = 0; i < 3; i++) {
				Tap(a.x + 30, a.y + 30);
			}
			Frames(60);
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
