// Stand-in for the port framework's form (bririlin.unity.form.FormBase): one element of the form
// stack, with its id, lifecycle virtuals and the touch virtuals the Canvas calls.
using bririlin.unity.surface;
using bririlin.unity.ui;

namespace bririlin.unity.form
{
	public class FormBase
	{
		private int id_;

		public FormBase() { }
		public FormBase(int id) { id_ = id; }

		public int GetId() { return id_; }

		public virtual bool Init() { return true; }
		public virtual bool Resume() { return true; }
		public virtual bool Finish() { return true; }
		public virtual bool Update() { return true; }
		public virtual void Draw(Graphics g) { }

		/// <summary>Value a touch area of this type currently selects; the Canvas compares it to the tapped index.</summary>
		public virtual int GetTouchValue(int type, int index) { return index; }
		public virtual void SetTouchValue(int type, int value) { }
		/// <summary>False consumes the event.</summary>
		public virtual bool OnTouchEvent(TouchEvent e) { return true; }

		/// <summary>Pushes a form over this one.</summary>
		public bool Push(FormBase form) { return Manager().Push(this, form); }
		/// <summary>Removes this form from the stack.</summary>
		public bool Pop() { return Manager().Pop(this); }

		private static FormManagerBase Manager() { return IApplication.GetCurrentApp().GetFormManager(); }
	}
}
