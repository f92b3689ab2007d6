/*
 * Names the slots of flat float rows used in composing: the 54-slot material row and the effect
 * row, so code writes row[L.OFS_X] rather than a bare index. The material and effect indices are
 * separate sets that both start at 0, so reading an effect row with an OFS_ index reads a
 * different field. KIND_MATERIAL_BLOCK and KIND_MATERIAL_ITEM are the values kept at OFS_KIND.
 */
namespace form {
	// 合成素材の行 (float[54] of SubForm.makeUseObject_, see SubForm.AddMakeUseObject) と
	// 合成エフェクトの行 (SubForm.makeUseEffect_) の添字
	public class L {
		public const int OFS_KIND = 0;
		public const int OFS_ID = 1;
		public const int OFS_NATURE = 6;
		public const int OFS_COMFORT = 8;
		public const int OFS_FUN = 9;
		public const int OFS_SPORT = 10;
		public const int OFS_SP = 11;
		public const int OFS_X = 12;
		public const int OFS_Y = 13;
		public const int OFS_ADD_X = 14;
		public const int OFS_ADD_Y = 15;
		public const int OFS_W = 16;
		public const int OFS_H = 17;
		public const int OFS_DENY = 18;
		public const int OFS_TOUCH = 20;
		public const int OFS_INVALID = 21;
		public const int OFS_GOUSEI_SPORT = 22;
		public const int OFS_GOUSEI_SPORT_WAIT = 23;
		public const int OFS_GOUSEI_NATURE = 24;
		public const int OFS_GOUSEI_NATURE_WAIT = 25;
		public const int OFS_GOUSEI_FUN = 26;
		public const int OFS_GOUSEI_FUN_WAIT = 27;
		public const int OFS_GOUSEI_COMFORT = 28;
		public const int OFS_GOUSEI_COMFORT_WAIT = 29;
		public const int OFS_GOUSEI_SP = 30;
		public const int OFS_GOUSEI_SP_WAIT = 31;
		public const int OFS_FORM = 32;
		public const int OFS_STATE = 33;
		public const int OFS_MAG = 34;
		public const int OFS_SUBID = 40;
		public const int OFS_BASERARE = 42;
		public const int OFS_AREARARE = 43;
		public const int OFS_COLORRARE = 44;
		public const int OFS_WEIGHTRARE = 45;
		public const int OFS_HEALVALUE = 46;
		public const int OFS_HEALIMAGEVALUE = 47;
		public const int OFS_HEALTYPEVALUE = 48;
		public const int OFS_HEALCOMPOBASEVALUE = 49;
		public const int OFS_COOLVALUE = 50;
		public const int OFS_COOLIMAGEVALUE = 51;
		public const int OFS_STATUS = 52;
		/// <summary>
		/// OFS_EXP is 53, the last slot of a float[54] row, so any index added after it needs a
		/// longer row.
		/// </summary>
		public const int OFS_EXP = 53;

		public const int EFFECT_OFS_KIND = 0;
		public const int EFFECT_OFS_X = 1;
		public const int EFFECT_OFS_Y = 2;
		public const int EFFECT_OFS_VX = 3;
		public const int EFFECT_OFS_VY = 4;
		public const int EFFECT_OFS_COUNT = 5;
		public const int EFFECT_OFS_RESTYPE = 6;
		public const int EFFECT_OFS_RESKIND = 7;

		// 素材の種類 (same values as the row's kind: 0 block, 1 item)
		public const int KIND_MATERIAL_BLOCK = 0;
		public const int KIND_MATERIAL_ITEM = 1;
	}
}
