/*
 * Lets the player choose one of three park kinds, with the selection wrapping at both ends.
 * Confirm stores the row in GameForm.nowSouhyouType_ and result_. The draw lists each kind with
 * its challenge level plus one.
 */
using bririlin.unity.ui;

namespace form
{
	public partial class SubForm : MyFormBase
	{
		// ---------------------------------------------------------------- 公園の種類 (来月の評価の種類)

		// GameForm.DrawSouhyouString の nowSouhyouType_ 0..2 の名前
		private static readonly string[] PARK_KIND_NAME = { "運動系", "自然系", "児童系" };

		// 決定で来月 0:00 から評価する種類を GameForm.nowSouhyouType_ に入れる
		private bool UpdateParkKind()
		{
			int size = PARK_KIND_NAME.Length;
			if(canvas_.CheckKeyRepeat(131072)) {
				// Adding size before subtracting keeps the modulo non-negative: from row 0, (0 + 3
				// - 1) % 3 = 2 wraps to the last kind.
				select_ = (select_ + size - 1) % size;
			}
			if(canvas_.CheckKeyRepeat(524288)) {
				select_ = (select_ + 1) % size;
			}
			if(canvas_.CheckKeyPulse(1048576)) {
				GameForm.nowSouhyouType_ = select_;
				result_ = select_;
				Pop();
				return true;
			}
			return UpdateBack();
		}

		private void DrawParkKind(Graphics g)
		{
			DrawNewWindow(222, 180, g, 14, 32, 211, 150, string.Empty);
			g.SetOrigin(0, boxOffY_ALL_ + 20);
			g.SetColor(main.AppData.COLOR_TEXT_BLACK);
			for(int i = 0; i < PARK_KIND_NAME.Length; i++) {
				g.DrawString((i == select_ ? "▶" : "") + PARK_KIND_NAME[i] + " Lv" + (GameForm.challengeLevel_[i] + 1), 120, 70 + i * 18, 2);
				surface.GameView.AddTouch(g, 10, 40, 62 + i * 18, 160, 18, 131072 | i);
			}
		}
	}
}
