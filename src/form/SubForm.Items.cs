/*
 * Handles the held-item list. UpdateHaveItem moves select_ within the current six-row page of
 * GameForm.showHaveItem_. On confirm it starts burying that item and pops every stacked SubForm.
 * DrawHaveItemSelect then paints the chosen row's name in blue.
 */
using bririlin.unity.ui;

namespace form
{
	public partial class SubForm : MyFormBase
	{
		// 所持ｱｲﾃﾑ一覧: 上下でページの行を選び、決定でそのアイテムを埋めに地図へ戻る (GameForm.buryItemNow_)
		private bool UpdateHaveItem()
		{
			// Absolute list index: page 2, row 3 gives 2 * 6 + 3 = 15; moving down stops at the
			// last row of the list.
			int index = scrollPageNow_ * 6 + select_;
			if(canvas_.CheckKeyRepeat(131072) && select_ > 0) {
				select_--;
			}
			if(canvas_.CheckKeyRepeat(524288) && select_ < 5 && index + 1 < GameForm.showHaveItem_.Size()) {
				select_++;
			}
			if(canvas_.CheckKeyPulse(1048576) && index < GameForm.showHaveItem_.Size()) {
				GameForm.StartBuryItem((data.Item)GameForm.showHaveItem_.ElementAt(index));
				return CloseToMap();
			}
			return UpdateClose();
		}

		// 選んでいる行の名前を青で重ねる (DrawHaveItem の後、同じ原点で)
		private void DrawHaveItemSelect(Graphics g)
		{
			int index = scrollPageNow_ * 6 + select_;
			if(index < GameForm.showHaveItem_.Size()) {
				g.SetColor(22, 22, 255);
				g.DrawString(((data.Item)GameForm.showHaveItem_.ElementAt(index)).name_, 41, 60 + select_ * 22);
			}
		}
	}
}
