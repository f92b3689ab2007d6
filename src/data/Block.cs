/*
 * Block serves both as a terrain-kind master and as a placed map block. blockData_ holds the
 * masters, and GetMaster maps kind -1 to slot 25. SetKind copies a master's columns into a block;
 * the kind constructor and save loading both go through it. Level getters scale parameters and dig
 * odds by the per-kind level in GameForm.blockLvAll_. Crash rolls up to three drops into the
 * player's holdings, and GetQuaX, GetQuaY and CulcDepth place the block in isometric screen space
 * and draw order. The full save record is the kind, position, water, look seed, snow, wither,
 * border kind and the buried item's kind or -1.
 */
using java.io;
using java.lang;
using bririlin.unity.ui;
using bririlin.unity.util;
using form;
using main;

namespace data
{
	// 地形ブロック。blockData_ は種類ごとのマスター（添字25は種類-1用）、allBlock_ の各要素は配置物
	public class Block : BaseData
	{
		public const int KIND_ALL = 47;		// Block.txt の行数
		public const int KIND_NONE_SLOT = 25;	// 種類-1 のマスターの位置

		// マスター
		public int kind_;
		public string name_ = string.Empty;
		public int rare_;				// 0未満は一覧に出さない
		public int digCost_;			// 0未満は掘れない
		public int moveCost_ = 1;		// 通行コスト
		public int hutiKind_;
		public bool hutiForce_, buryOK_, naegiOK_;
		public int bridge_;				// 1:橋 2:橋の下
		public int sport_, nature_, fun_, comfort_, par_scene_, par_charm_, par_atmos_, bright_, clean_;
		public int[] p_ = new int[5];	// 素材値 自然,水,石,金属,火
		public int haveExp_;
		public int dropItem_1_ = -1, dropItem_2_ = -1, dropItem_3_ = -1;
		public int dropItem_LimitLv_1_, dropItem_LimitLv_2_, dropItem_LimitLv_3_;
		public int dropComp_1_, dropComp_2_, dropComp_3_;	// 出現率％
		public int image_w = 56, image_h = 58;

		// 配置物
		public float x_, y_, z_;
		public int arrayX_, arrayY_, arrayZ_;
		public int waterAmount_, frame_, mitameRand_;
		public int moveSpeed_ = 100;
		public bool crashNow_, snow_, wither_, sample_;
		public bool[] fence_ = new bool[4];
		public Item buryItem_;

		public Block() {
		}

		public Block(int kind) {
			SetKind(kind);
		}

		public Block(string src) {
			Load(src);
		}

		/// <summary>
		/// Next parses the column at i and advances i through ref, so the calls in Load must stay
		/// in file column order.
		/// </summary>
		int Next(string[] d, ref int i) {
			return JInteger.ParseInt(d[i++]);
		}

		// 列順は src/res/jar/Block.txt 参照（1行1種類、タブ区切り）
		public void Load(string src) {
			int i = 0;
			// A row needs at least 34 columns: 5 basic fields, 5 border and placement flags, 9
			// params, 5 material values, 1 exp, then 3 drop slots of item, level and rate. Fewer
			// throws IndexOutOfRangeException.
			string[] d = StringUtil.Split(src, "\t");
			id_ = Next(d, ref i);
			kind_ = id_;
			name_ = d[i++];
			rare_ = Next(d, ref i); digCost_ = Next(d, ref i); moveCost_ = Next(d, ref i);
			hutiKind_ = Next(d, ref i); hutiForce_ = Next(d, ref i) != 0;
			buryOK_ = Next(d, ref i) != 0; naegiOK_ = Next(d, ref i) != 0; bridge_ = Next(d, ref i);
			sport_ = Next(d, ref i); nature_ = Next(d, ref i); fun_ = Next(d, ref i); comfort_ = Next(d, ref i);
			par_scene_ = Next(d, ref i); par_charm_ = Next(d, ref i); par_atmos_ = Next(d, ref i); bright_ = Next(d, ref i); clean_ = Next(d, ref i);
			for (int j = 0; j < 5; j++) p_[j] = Next(d, ref i);
			haveExp_ = Next(d, ref i);
			dropItem_1_ = Next(d, ref i); dropItem_LimitLv_1_ = Next(d, ref i); dropComp_1_ = Next(d, ref i);
			dropItem_2_ = Next(d, ref i); dropItem_LimitLv_2_ = Next(d, ref i); dropComp_2_ = Next(d, ref i);
			dropItem_3_ = Next(d, ref i); dropItem_LimitLv_3_ = Next(d, ref i); dropComp_3_ = Next(d, ref i);
		}

		// dstへ種類とマスターデータをコピー（位置・水量・埋蔵物は残す）
		public void Copy(Block dst) {
			dst.id_ = id_; dst.kind_ = kind_; dst.name_ = name_; dst.rare_ = rare_;
			dst.digCost_ = digCost_; dst.moveCost_ = moveCost_; dst.hutiKind_ = hutiKind_; dst.hutiForce_ = hutiForce_;
			dst.buryOK_ = buryOK_; dst.naegiOK_ = naegiOK_; dst.bridge_ = bridge_;
			dst.sport_ = sport_; dst.nature_ = nature_; dst.fun_ = fun_; dst.comfort_ = comfort_;
			dst.par_scene_ = par_scene_; dst.par_charm_ = par_charm_; dst.par_atmos_ = par_atmos_; dst.bright_ = bright_; dst.clean_ = clean_;
			// p_ is assigned by reference, not copied, so the master and every block set from it
			// share one material array.
			dst.p_ = p_; dst.haveExp_ = haveExp_;
			dst.dropItem_1_ = dropItem_1_; dst.dropItem_LimitLv_1_ = dropItem_LimitLv_1_; dst.dropComp_1_ = dropComp_1_;
			dst.dropItem_2_ = dropItem_2_; dst.dropItem_LimitLv_2_ = dropItem_LimitLv_2_; dst.dropComp_2_ = dropComp_2_;
			dst.dropItem_3_ = dropItem_3_; dst.dropItem_LimitLv_3_ = dropItem_LimitLv_3_; dst.dropComp_3_ = dropComp_3_;
			dst.image_w = image_w; dst.image_h = image_h;
		}

		public static Block GetMaster(int kind) {
			// Only -1 is remapped; any other kind indexes blockData_ directly and must lie within
			// its bounds.
			return AppData.blockData_[kind == -1 ? KIND_NONE_SLOT : kind];
		}

		public void SetKind(int kind) {
			GetMaster(kind).Copy(this);
			// Copy set kind_ to the master's own kind, which for slot 25 is that row's id; this
			// line restores the requested kind, so a block of kind -1 keeps -1.
			kind_ = kind;
		}

		public void SetImageSize() {
			image_w = 56;
			// 28 + 5 * 6 is 58, the same height the field starts with.
			image_h = 28 + 5 * 6;
		}

		public void SetPos(int x, int y, int z) {
			x_ = x; y_ = y; z_ = z;
		}
		public void SetArrayPos(int x, int y, int z) {
			arrayX_ = x; arrayY_ = y; arrayZ_ = z;
		}
		public void SetArrayPos(int x, int y, int z, bool setPos) {
			SetArrayPos(x, y, z);
			// With setPos, the integer array position is also copied into the float drawing
			// position.
			if (setPos) SetPos(x, y, z);
		}

		public void InitFence() {
			for (int i = 0; i < fence_.Length; i++) fence_[i] = false;
		}

		// セーブデータ用
		public void Serialize(OutputStream os) {
			// The brief record is only the kind; the full record appends the placement state, and
			// Deserialize reads both in this order.
			SerializeBrief(os);
			StreamUtil.WriteFloat(os, x_);
			StreamUtil.WriteFloat(os, y_);
			StreamUtil.WriteFloat(os, z_);
			StreamUtil.WriteInt(os, waterAmount_);
			StreamUtil.WriteInt(os, mitameRand_);
			StreamUtil.WriteBoolean(os, snow_);
			StreamUtil.WriteBoolean(os, wither_);
			StreamUtil.WriteInt(os, hutiKind_);
			// Only the buried item's kind is stored, with -1 meaning nothing is buried.
			StreamUtil.WriteInt(os, buryItem_ == null ? -1 : buryItem_.kind_);
		}

		public void SerializeBrief(OutputStream os) {
			StreamUtil.WriteInt(os, kind_);
		}

		public void Deserialize(InputStream stream) {
			DeserializeBrief(stream);
			x_ = StreamUtil.ReadFloat(stream);
			y_ = StreamUtil.ReadFloat(stream);
			z_ = StreamUtil.ReadFloat(stream);
			waterAmount_ = StreamUtil.ReadInt(stream);
			mitameRand_ = StreamUtil.ReadInt(stream);
			snow_ = StreamUtil.ReadBoolean(stream);
			wither_ = StreamUtil.ReadBoolean(stream);
			hutiKind_ = StreamUtil.ReadInt(stream);
			int bury = StreamUtil.ReadInt(stream);
			// The buried item is rebuilt from its kind at the block's own position; the Item keeps
			// nothing else from before the save.
			buryItem_ = (bury < 0) ? null : new Item(bury, (double)x_, (double)y_, (double)z_);
		}

		public void DeserializeBrief(InputStream stream) {
			SetKind(StreamUtil.ReadInt(stream));
		}

		public void Update() {
			// The frame counter wraps at 10000, so 9999 becomes 0.
			frame_ = (frame_ + 1) % 10000;
		}

		//---------------------------------------------------------------------
		// パラメータ
		//---------------------------------------------------------------------
		public string GetName() { return name_; }
		public string GetName(bool withLv) { return withLv ? name_ + " Lv" + GetLv() : name_; }
		/// <summary>
		/// A block with a negative kind has level 0; otherwise every block of a kind shares that
		/// kind's level.
		/// </summary>
		public int GetLv() { return (kind_ < 0) ? 0 : GameForm.blockLvAll_[kind_]; }
		/// <summary>
		/// Integer math truncates. Example: sport 20 at level 3 gives 20*13/10 = 26, but 7 at level
		/// 1 gives 77/10 = 7.
		/// </summary>
		int LvUp(int v) { return v * (10 + GetLv()) / 10; }	// レベル1ごとに1割増し
		public int GetParamSport_() { return LvUp(sport_); }
		public int GetParamNature_() { return LvUp(nature_); }
		public int GetParamFun_() { return LvUp(fun_); }
		public int GetParamComfort_() { return LvUp(comfort_); }
		public int GetP_nature_() { return p_[0]; }
		public int GetP_water_() { return p_[1]; }
		public int GetP_stone_() { return p_[2]; }
		public int GetP_metal_() { return p_[3]; }
		public int GetP_fire_() { return p_[4]; }
		public int GetMovingCost() { return moveCost_; }
		public bool CheckIgnoreBlock() { return rare_ < 0; }
		public bool CheckCrash() { return crashNow_; }
		public bool CheckIsBridge() { return bridge_ == 1; }
		public static bool CheckBridgeUnder(int kind) { return GetMaster(kind).bridge_ == 2; }
		/// <summary>
		/// A sapling needs a kind that allows one, a block that is not crashed, and no water on it.
		/// </summary>
		public bool IsNaegiEnable() { return naegiOK_ && !crashNow_ && waterAmount_ == 0; }

		// レベル5ごとに掘る手間が1減る（最低1）
		public int GetDigNeedAdjust() {
			// Example: digCost 4 at level 12 gives down 2, so the result is -2; at level 20, down
			// 4 reaches the cost and the result is capped at -3, leaving 1. A digCost of 1 or less
			// gives 0.
			if (digCost_ <= 1) return 0;
			int down = GetLv() / 5;
			return (down >= digCost_) ? -(digCost_ - 1) : -down;
		}

		// 出現率はレベルごとに1％上がる（上限95）
		int CompAdjust(int item, int comp) {
			// An empty slot or a rate of zero or less gives 0. Otherwise the level is added and
			// the sum is capped, so 40 at level 10 gives 50, and 90 at level 8 gives 95.
			if (item < 0 || comp <= 0) return 0;
			int v = comp + GetLv();
			return (v > 95) ? 95 : v;
		}
		public int GetDigCompAdjust_1() { return CompAdjust(dropItem_1_, dropComp_1_); }
		public int GetDigCompAdjust_2() { return CompAdjust(dropItem_2_, dropComp_2_); }
		public int GetDigCompAdjust_3() { return CompAdjust(dropItem_3_, dropComp_3_); }

		public int GetQuaX() { return (int)(28f * (y_ + x_)); }
		public int GetQuaY() { return (int)(14f * (y_ - x_)) + (int)(5f * z_); }
		/// <summary>
		/// Example: x 2, y 3, z 1 gives (1+1)*14 + (6-1) = 33; a higher z lowers the value.
		/// </summary>
		public int CulcDepth() { return (int)((y_ - x_ + 1f) * 14f) + (6 - (int)z_); }

		//---------------------------------------------------------------------
		// 破壊・採取
		//---------------------------------------------------------------------
		public void Crash(Block b, bool getItem) { Crash(b, getItem, false, false, false); }
		public void Crash(Block b, bool getItem, bool dig) { Crash(b, getItem, dig, false, false); }
		public void Crash(Block b, bool getItem, bool dig, bool rareBoost) { Crash(b, getItem, dig, rareBoost, false); }

		// onlyBury: 埋蔵物だけを取り出す（ブロックは残す）。getItem: 発見レベルに達したドロップを抽選して所持に加える
		public Item Crash(Block b, bool getItem, bool dig, bool rareBoost, bool onlyBury) {
			// onlyBury only takes out the buried item; it leaves crashNow_ and the drop rolls
			// alone.
			if (onlyBury) {
				Item bury = b.buryItem_;
				b.buryItem_ = null;
				return bury;
			}
			// The block passed as b, not this, is marked crashed before the getItem check, so it
			// counts as broken even when no items are taken.
			b.crashNow_ = true;
			if (!getItem) return null;
			Item got = null;
			int[] items = { b.dropItem_1_, b.dropItem_2_, b.dropItem_3_ };
			int[] limits = { b.dropItem_LimitLv_1_, b.dropItem_LimitLv_2_, b.dropItem_LimitLv_3_ };
			int[] comps = { b.GetDigCompAdjust_1(), b.GetDigCompAdjust_2(), b.GetDigCompAdjust_3() };
			for (int i = 0; i < 3; i++) {
				// A slot is skipped when it has no item or b's level is below that slot's unlock
				// level.
				if (items[i] < 0 || b.GetLv() < limits[i]) continue;
				// rareBoost doubles the rate after the 95 cap, so the rate can exceed 100; for
				// example, 60 becomes 120.
				int comp = rareBoost ? comps[i] * 2 : comps[i];
				// Each slot rolls on its own, and each hit adds one of its item to the holdings.
				// Only the first hit is also returned, as an Item at b's position.
				if (AppData.Random(100) < comp) {
					GameForm.AddHaveItem(items[i], 1);
					if (got == null) got = new Item(items[i], (double)b.x_, (double)b.y_, (double)b.z_);
				}
			}
			return got;
		}

		// 足場の採取：発見レベルに達した1枠目のドロップ（同じ状態なら何度呼んでも同じ結果）
		public Item GatherItem() {
			// There is no roll here: slot 1 is returned whenever it is unlocked and its adjusted
			// rate is above 0.
			if (dropItem_1_ < 0 || GetLv() < dropItem_LimitLv_1_ || GetDigCompAdjust_1() <= 0) return null;
			return new Item(dropItem_1_, (double)x_, (double)y_, (double)z_);
		}

		//---------------------------------------------------------------------
		// 描画
		//---------------------------------------------------------------------
		public int GetSebId() { return (kind_ == -1) ? KIND_NONE_SLOT : kind_; }

		public void Draw(Graphics g, int x, int y) {
			// A kind -1 block draws with slot 25's sprite through GetSebId.
			apdat_.resBlock_.DrawSeb(g, x, y, GetSebId(), 0);
		}
		public void Draw(Graphics g, int x, int y, bool mark) {
			Draw(g, x, y);
		}
		public static void DrawBlock(Graphics g, int kind, int x, int y) {
			AppData.GetInstance().resBlock_.DrawSeb(g, x, y, (kind == -1) ? KIND_NONE_SLOT : kind, 0);
		}
		public static void DrawBlockOnlyScaled(Graphics g, int kind, int x, int y, float mag) {
			DrawBlock(g, kind, x, y);
		}
		public static void DrawBlockScaled(Graphics g, int kind, int x, int y, float mag, int trans) {
			// The render mode is set for this one draw, and the no-argument call afterwards
			// restores the default mode for later drawing.
			g.SetRenderMode(1, 255 - trans, trans);
			DrawBlock(g, kind, x, y);
			g.SetRenderMode();
		}
	}
}
