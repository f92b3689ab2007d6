/*
 * Holds one row of habitat area master data, parsed from a tab-separated line. Load fills every
 * field in a fixed column order, and the getters expose the size, the permission flags and the
 * animal cap. The icon list and the unlock test are built from the parsed values. The unlock test
 * walks the four lock slots in order and stops at the first one that is not met.
 */
using bririlin.unity.util;
using java.lang;
using java.util;

namespace Assets.Scripts.data
{
	// 生息地（エリア）のデータ
	public class Area
	{
		public const int AREA_ALL = 6;	// Area.txt の行数

		public int tagId_;				// 識別ＩＤ
		public string name_;			// エリア名
		public int sizeW_;				// 幅
		public int sizeH_;				// 高さ
		public int groundBlockId_;		// 地面ブロック
		public int[] ageCompAll_ = new int[4];	// 年代別の集客
		public int land_kind;			// 内側の地形（3 = 水、それ以外はブロック種類）
		public int land_x;
		public int land_y;
		public int land_w;
		public int land_h;
		public bool enterInner_;		// 内側に入れる
		public bool animal_;			// 動物が住める
		public int animalMax_;			// 動物の最大数
		public bool fish_;				// 魚が住める
		public int fishMax_;			// 魚の最大数
		public bool eat_;				// 飲食施設を置ける
		public bool play_;				// 遊具を置ける
		public bool recreation_;		// イベント会場になる
		public int paramNature_;
		public int paramComfort_;
		public int paramFun_;
		public int paramSport_;
		public bool lock_first_;		// 初期ロック
		public bool firstDiscover_;		// 初期発見
		public int openGroup_;			// 開放グループ
		public int lock_kind_1_;
		public int lock_val_1_;
		public int lock_val_1b_;
		public int lock_kind_2_;
		public int lock_val_2_;
		public int lock_val_2b_;
		public int lock_kind_3_;
		public int lock_val_3_;
		public int lock_val_3b_;
		public int lock_kind_4_;
		public int lock_val_4_;
		public int lock_val_4b_;
		public int[] iconList_;			// エリアアイコン

		public Area(string src) {
			Load(src);
		}

		// Columns: tag id, name, w, h, ground block, 4 age pops, land kind/x/y/w/h, enter inner,
		// animal, animal max, fish, fish max, eat, play, recreation, nature, comfort, fun, sport,
		// lock first, first discover, open group, 4 x (lock kind, val, val b), icons ("," list,
		// -1 = none). Flags are 0/1.
		public void Load(string src) {
			// i is the running column index, and every read advances it. Adding or removing a
			// column shifts every later field, and a row with too few columns throws at the first
			// missing index.
			int i = 0;
			string[] datas = StringUtil.Split(src, "\t");
			tagId_ = JInteger.ParseInt(datas[i++]);
			name_ = datas[i++];
			sizeW_ = JInteger.ParseInt(datas[i++]);
			sizeH_ = JInteger.ParseInt(datas[i++]);
			groundBlockId_ = JInteger.ParseInt(datas[i++]);
			// The loop count follows ageCompAll_.Length, so exactly four age columns are read
			// right after the ground block.
			for (int j = 0; j < ageCompAll_.Length; j++) {
				ageCompAll_[j] = JInteger.ParseInt(datas[i++]);
			}
			land_kind = JInteger.ParseInt(datas[i++]);
			land_x = JInteger.ParseInt(datas[i++]);
			land_y = JInteger.ParseInt(datas[i++]);
			land_w = JInteger.ParseInt(datas[i++]);
			land_h = JInteger.ParseInt(datas[i++]);
			// Flag columns treat any nonzero value as true, not only 1.
			enterInner_ = JInteger.ParseInt(datas[i++]) != 0;
			animal_ = JInteger.ParseInt(datas[i++]) != 0;
			animalMax_ = JInteger.ParseInt(datas[i++]);
			fish_ = JInteger.ParseInt(datas[i++]) != 0;
			fishMax_ = JInteger.ParseInt(datas[i++]);
			eat_ = JInteger.ParseInt(datas[i++]) != 0;
			play_ = JInteger.ParseInt(datas[i++]) != 0;
			recreation_ = JInteger.ParseInt(datas[i++]) != 0;
			paramNature_ = JInteger.ParseInt(datas[i++]);
			paramComfort_ = JInteger.ParseInt(datas[i++]);
			paramFun_ = JInteger.ParseInt(datas[i++]);
			paramSport_ = JInteger.ParseInt(datas[i++]);
			lock_first_ = JInteger.ParseInt(datas[i++]) != 0;
			firstDiscover_ = JInteger.ParseInt(datas[i++]) != 0;
			openGroup_ = JInteger.ParseInt(datas[i++]);
			lock_kind_1_ = JInteger.ParseInt(datas[i++]);
			lock_val_1_ = JInteger.ParseInt(datas[i++]);
			lock_val_1b_ = JInteger.ParseInt(datas[i++]);
			lock_kind_2_ = JInteger.ParseInt(datas[i++]);
			lock_val_2_ = JInteger.ParseInt(datas[i++]);
			lock_val_2b_ = JInteger.ParseInt(datas[i++]);
			lock_kind_3_ = JInteger.ParseInt(datas[i++]);
			lock_val_3_ = JInteger.ParseInt(datas[i++]);
			lock_val_3b_ = JInteger.ParseInt(datas[i++]);
			lock_kind_4_ = JInteger.ParseInt(datas[i++]);
			lock_val_4_ = JInteger.ParseInt(datas[i++]);
			lock_val_4b_ = JInteger.ParseInt(datas[i++]);
			// The icons are the last column read, so any further columns in the row are ignored.
			iconList_ = main.AppData.getIntArray(datas[i++]);
		}

		public string GetName() {
			return name_;
		}

		public int[] GetSize() {
			// Each call builds a new array of width then height, so callers index [0] for width
			// and [1] for height.
			return new int[] { sizeW_, sizeH_ };
		}

		public int GetGroundBlockId() {
			return groundBlockId_;
		}

		public int GetAnimalMax() {
			// The cap depends on the flag. A row with animal 0 and animal max 5 gives 0 here.
			if (!animal_) {
				return 0;
			}
			return animalMax_;
		}

		public bool IsAnimal() {
			return animal_;
		}

		public bool IsEat() {
			return eat_;
		}

		public bool IsPlay() {
			return play_;
		}

		public bool IsRecreation() {
			return recreation_;
		}

		// Negative icon ids are left out, so "-1" gives an empty list.
		public Vector<int> GetAreaIconList() {
			// Only the kept ids are copied, in their original order. An icon column of "3,-1,7"
			// gives 3 and 7.
			Vector<int> ret = new Vector<int>();
			for (int i = 0; i < iconList_.Length; i++) {
				if (iconList_[i] >= 0) {
					ret.AddElement(iconList_[i]);
				}
			}
			return ret;
		}

		// A slot with a negative kind is unused and counts as met.
		public bool CheckAchieveLockAreaAll() {
			return CheckLock(lock_kind_1_, lock_val_1_, lock_val_1b_)
				&& CheckLock(lock_kind_2_, lock_val_2_, lock_val_2b_)
				&& CheckLock(lock_kind_3_, lock_val_3_, lock_val_3b_)
				&& CheckLock(lock_kind_4_, lock_val_4_, lock_val_4b_);
		}

		private static bool CheckLock(int kind, int val, int valb) {
			// A negative kind short-circuits the check, so CheckAchieveLock is never called for an
			// unused slot.
			return kind < 0 || form.GameForm.CheckAchieveLock(kind, val, valb);
		}
	}
}
