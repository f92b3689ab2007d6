// Stand-in for the port framework's form stack (bririlin.unity.form.FormManagerBase): change,
// push, pop, top form; Init on push, Finish on removal, Resume on the form uncovered; Execute
// updates the top form, OnDraw draws the forms bottom to top.
using System.Collections.Generic;
using bririlin.unity.ui;

namespace bririlin.unity.form
{
	public class FormManagerBase
	{
		private readonly List<FormBase> forms_ = new List<FormBase>();
		private int targetFps_ = 20;
		private bool pause_;
		private FormBase current_;

		public void SetTargetFps(int fps) { targetFps_ = fps; }
		public int GetTargetFps() { return targetFps_; }
		public bool IsPause() { return pause_; }
		public void SetPause(bool pause) { pause_ = pause; }

		public int GetFormsNum() { return forms_.Count; }
		public FormBase GetForm(int index) { return forms_[index]; }
		public FormBase GetTopForm() { return forms_.Count == 0 ? null : forms_[forms_.Count - 1]; }
		/// <summary>The form whose Update runs now (its pushes queue above it), else the top form.</summary>
		public FormBase GetCurrentForm() { return current_ ?? GetTopForm(); }

		/// <summary>Makes form the current form: the stack is emptied first unless keepOthers.</summary>
		public void ChangeCurrentForm(FormBase form, bool keepOthers)
		{
			if (!keepOthers) {
				RemoveAllForms();
			}
			Push(form);
		}

		public bool Push(FormBase form)
		{
			forms_.Add(form);
			form.Init();
			return true;
		}

		/// <summary>Puts form directly above over (on top when over is the top form or absent).</summary>
		public bool Push(FormBase over, FormBase form)
		{
			int i = over == null ? -1 : forms_.IndexOf(over);
			if (i < 0 || i == forms_.Count - 1) {
				return Push(form);
			}
			forms_.Insert(i + 1, form);
			form.Init();
			return true;
		}

		public bool Pop()
		{
			return Pop(GetTopForm());
		}

		public bool Pop(FormBase form)
		{
			int i = form == null ? -1 : forms_.IndexOf(form);
			if (i < 0) {
				return false;
			}
			bool wasTop = i == forms_.Count - 1;
			forms_.RemoveAt(i);
			form.Finish();
			if (wasTop && forms_.Count > 0) {
				GetTopForm().Resume();
			}
			return true;
		}

		public bool RemoveAllForms()
		{
			while (forms_.Count > 0) {
				FormBase f = forms_[forms_.Count - 1];
				forms_.RemoveAt(forms_.Count - 1);
				f.Finish();
			}
			return true;
		}

		public void Execute()
		{
			if (forms_.Count == 0) {
				IApplication.GetCurrentApp().Terminate();
				return;
			}
			PreUpdate();
			FormBase top = GetTopForm();
			if (top != null) {
				current_ = top;
				top.Update();
				current_ = null;
			}
			Updated();
		}

		public void OnDraw()
		{
			PreDraw();
			DrawAllForms();
			Drawn();
		}

		public void DrawAllForms()
		{
			Graphics g = Canvas.GetInstance().GetGraphics();
			FormBase[] list = forms_.ToArray();
			for (int i = 0; i < list.Length; i++) {
				g.ResetState();
				list[i].Draw(g);
			}
		}

		public virtual void Resume()
		{
			FormBase top = GetTopForm();
			if (top != null) {
				top.Resume();
			}
		}

		protected virtual void PreUpdate() { }
		protected virtual void Updated() { }
		protected virtual void PreDraw() { }
		protected virtual void Drawn() { }
		protected virtual bool DoTerminationDialog() { return true; }
	}
}
