// Stand-in for the port framework's modal dialog (bririlin.unity.ui.Dialog). Show() asks the host
// for the button: a queued answer (Dialog.Answers, 1-based button number) or else the Asker the
// Player installs; it returns the button's result code (type 0: OK = 1; type 3: YES = 4, NO = 8;
// type 1: OK = 1, CANCEL = 2), or 0 when nobody answers.
using System;
using System.Collections.Generic;

namespace bririlin.unity.ui
{
	public class Dialog
	{
		public const int RESULT_OK = 1, RESULT_CANCEL = 2, RESULT_YES = 4, RESULT_NO = 8;

		public static readonly Queue<int> Answers = new Queue<int>();
		public static Func<Dialog, int> Asker;
		public static Dialog LastShown;

		private readonly int type_;
		private readonly string title_;
		private string text_ = "";
		private string[] buttons_;

		public Dialog(int type, string title)
		{
			type_ = type;
			title_ = title;
			buttons_ = type == 3 ? new string[] { "YES", "NO" } : type == 1 ? new string[] { "OK", "CANCEL" } : new string[] { "OK" };
		}

		public void SetText(string text) { text_ = text ?? ""; }
		public void SetButtons(string[] buttons) { if (buttons != null && buttons.Length > 0) { buttons_ = buttons; } }
		public string GetTitle() { return title_; }
		public string GetText() { return text_; }
		public string[] GetButtons() { return buttons_; }

		/// <summary>Result code of the 1-based button n (0 when n is out of range).</summary>
		public int ResultOf(int n)
		{
			int[] codes = type_ == 3 ? new int[] { RESULT_YES, RESULT_NO } : type_ == 1 ? new int[] { RESULT_OK, RESULT_CANCEL } : new int[] { RESULT_OK };
			return n >= 1 && n <= codes.Length && n <= buttons_.Length ? codes[n - 1] : 0;
		}

		public int Show()
		{
			LastShown = this;
			int n = Answers.Count > 0 ? Answers.Dequeue() : Asker != null ? Asker(this) : 0;
			return ResultOf(n);
		}
	}
}
