/*
 * Buries a carried item: StartBuryItem enters build mode with the dig cursor and remembers the
 * item, and BuryItemNow spends one only when BuryItemBlock changed the block's buried item.
 */
using data;

namespace form
{
	public partial class GameForm : MyFormBase
	{
		// 埋めるアイテムを持って地図へ: 掘るカーソル (buildSelect_ 0, タブ5) で埋める所をタップする
		public static void StartBuryItem(Item item)
		{
			ToBuildMode();
			SortBuildList();
			buryItemNow_ = item;
			tabChipSelect_ = 5;
			buildSelect_ = 0;
		}

		// タップしたブロックに埋めて1つ使う。埋められないブロック (BuryItemBlock が断る) ならそのまま選び直す
		public void BuryItemNow(Block b)
		{
			Item old = b.buryItem_;
			BuryItemBlock(buryItemNow_.kind_, (int)b.x_, (int)b.y_, (int)b.z_);
			if(b.buryItem_ == old) {
				return;
			}
			SubHaveItem(buryItemNow_.kind_);
			buryItemNow_ = null;
			buildSelect_ = -2;
			InitBackToMain();
		}
	}
}
