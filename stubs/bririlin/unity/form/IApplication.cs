// Stand-in for the port framework's application base (bririlin.unity.form.IApplication): the
// lifecycle the engine drives, coroutines stepped once a frame, termination; plus the frame step
// (Start/Frame) the Player and tests call in place of the engine.
using System.Collections;
using System.Collections.Generic;
using bririlin.unity.ui;

namespace bririlin.unity.form
{
	public class IApplication
	{
		private static IApplication current_;
		private readonly List<Stack<IEnumerator>> coroutines_ = new List<Stack<IEnumerator>>();
		private bool terminated_;
		private bool destroyed_;
		private int orientation_;

		public static IApplication GetCurrentApp() { return current_; }

		protected static void Init(IApplication app) { current_ = app; }

		protected virtual void OnCreate() { }
		protected virtual void OnUpdate() { }
		protected virtual void OnDraw() { }
		protected virtual void OnResume() { }
		protected virtual void OnSuspend() { }
		protected virtual void OnDestroy() { }

		public virtual FormManagerBase GetFormManager() { return null; }

		public string GetPackageName() { return GetType().Namespace ?? GetType().Name; }
		public int GetOrientation() { return orientation_; }
		public void SetOrientation(int orientation) { orientation_ = orientation; }

		public void SetViewport(int width, int height) { Canvas.GetInstance().SetSize(width, height); }

		public void StartCoroutine(IEnumerator routine)
		{
			if (routine == null) {
				return;
			}
			Stack<IEnumerator> s = new Stack<IEnumerator>();
			s.Push(routine);
			coroutines_.Add(s);
		}

		public void Terminate() { terminated_ = true; }
		public bool IsTerminated() { return terminated_; }

		/// <summary>Steps every coroutine once; a yielded IEnumerator runs nested until it ends.</summary>
		private void StepCoroutines()
		{
			foreach (Stack<IEnumerator> s in coroutines_.ToArray()) {
				if (s.Count == 0) {
					continue;
				}
				IEnumerator e = s.Peek();
				if (e.MoveNext()) {
					if (e.Current is IEnumerator inner) {
						s.Push(inner);
					}
				} else {
					s.Pop();
				}
			}
			coroutines_.RemoveAll(s => s.Count == 0);
		}

		/// <summary>Makes app the current application and runs its OnCreate.</summary>
		public static void Start(IApplication app)
		{
			current_ = app;
			app.terminated_ = false;
			app.destroyed_ = false;
			app.OnCreate();
		}

		/// <summary>One frame: clock, coroutines, queued input, OnUpdate, OnDraw. False once terminated.</summary>
		public static bool Frame()
		{
			IApplication app = current_;
			if (app == null || app.terminated_) {
				return Finish(app);
			}
			FormManagerBase fm = app.GetFormManager();
			int fps = fm == null || fm.GetTargetFps() <= 0 ? 20 : fm.GetTargetFps();
			java.lang.JSystem.AdvanceFrame(1000 / fps);
			app.StepCoroutines();
			Canvas canvas = Canvas.GetInstance();
			canvas.BeginFrame();
			app.OnUpdate();
			if (app.terminated_) {
				return Finish(app);
			}
			canvas.BeginDraw();
			app.OnDraw();
			canvas.EndDraw();
			return !app.terminated_ || Finish(app);
		}

		/// <summary>Suspend (true) or resume (false) the application, as the host does.</summary>
		public static void Suspend(bool suspend)
		{
			IApplication app = current_;
			FormManagerBase fm = app.GetFormManager();
			if (suspend) {
				fm?.SetPause(true);
				app.OnSuspend();
			} else {
				fm?.SetPause(false);
				fm?.Resume();
				app.OnResume();
			}
		}

		private static bool Finish(IApplication app)
		{
			if (app != null && !app.destroyed_) {
				app.destroyed_ = true;
				app.OnDestroy();
			}
			return false;
		}
	}
}
