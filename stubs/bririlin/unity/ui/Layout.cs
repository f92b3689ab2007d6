// Stand-in for the layout constant table the composition screen reads (bririlin.unity.ui.Layout):
// material kinds, effect kinds and the number-font sprite it draws with.
namespace bririlin.unity.ui
{
	public static class Layout
	{
		public const int KIND_BLOCK = 0, KIND_ITEM = 1, KIND_CHIP = 2;
		public const int EFFECT_KIND_COUN = 0, EFFECT_KIND_MATE_BLOCK = 1, EFFECT_KIND_BURST_OK = 2;
		public const int EFFECT_KIND_SYOUDAKU_END = 3, EFFECT_KIND_SYOUDAKU_BAD = 4, EFFECT_KIND_SYOUDAKU_GOOD = 5;
		public const int EFFECT_KIND_SYOUDAKU_VGOOD = 6, EFFECT_KIND_SYOUDAKU_EXCELLENT = 7;
		public const int FONT_COMPOSITION = 0;
	}
}
