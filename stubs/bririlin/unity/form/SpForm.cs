// Stand-in for the port framework's support form (bririlin.unity.form.SpForm): the screen shown
// after a failed load or an error; a plain form that shows its message and closes on select.
using bririlin.unity.ui;

namespace bririlin.unity.form
{
	public class SpForm : FormBase
	{
		public const int FORMID_SP = 901;
		private readonly string message_;

		public SpForm() : base(FORMID_SP) { message_ = "セーブデータ送信"; }
		public SpForm(System.Exception e) : base(FORMID_SP) { message_ = "エラー\n" + (e == null ? "" : e.Message); }

		public override bool Update()
		{
			if (Canvas.GetInstance().CheckKeyPulse(Def.KEY_ENTER)) {
				return Pop();
			}
			return true;
		}

		public override void Draw(Graphics g)
		{
			g.SetColor(Graphics.GetColorOfRGB(255, 255, 255));
			string[] lines = message_.Split('\n');
			for (int i = 0; i < lines.Length; i++) {
				g.DrawString(lines[i], 120, 100 + i * 16, 2);
			}
		}
	}
}
