/*
 * Holds facility data in two roles. Master instances come from Chip.txt rows through Load, one per
 * kind, and hold that kind's level. Placed instances come from the kind/position constructor or
 * from Deserialize; both pull the master's fields and level through Copy, then keep their own
 * position, direction, product id and usage counters. AddExp raises a level against cumulative
 * thresholds and asks GameForm to recalculate the kind. Direction 2 swaps the footprint, so
 * SetSize must run after dir_ or the size changes. Screen positions use a 28/14 projection, and
 * the walking helpers invert it.
 */
using java.io;
using java.lang;
using java.util;
using bririlin.unity.ui;
using bririlin.unity.util;
using form;
using main;

namespace data
{
	// 施設（チップ）のデータ。chipData_ の各要素は種類ごとのマスター兼レベル情報、allChips_ の各要素は設置物
	public class Chip : BaseData
	{
		public const int KIND_CHIP_ALL = 135;	// Chip.txt の行数
		public const int PARAM_SCENE = 0;
		public const int PARAM_CHARM = 1;
		public const int PARAM_ATMOS = 2;
		/// <summary>
		/// Caps the level-up loop in AddExp.
		/// </summary>
		public const int LV_MAX = 99;

		// マスター
		public int kind_;
		public string name_ = string.Empty;
		public int type_;				// 建築タブ 0-3
		public int rare_;				// 0未満は入手不可
		public int sizeW_ = 1, sizeH_ = 1;
		public int fee_, maintCost_, digCost_, entranceFee_;
		public int pop_, quality_, sport_, nature_, fun_, comfort_, scene_, charm_, atmos_, bright_, clean_;
		public int upHuddenSight_;
		public int[] p_ = new int[5];			// 素材値 自然,水,石,金属,火
		public int[] gousei_ = new int[5];		// 合成に必要な 体力,自然,娯楽,快適,特殊
		public int aroundEffKind_, aroundEffMass_, aroundEffVal_;
		public int woodEffKind_, woodEffVal_;
		public int maxUseAmount_, useInterest_, useTime_, useState_, useSeb_;
		public int acquireExp_, haveExp_, waterAmount_, firstHave_, openGroup_;
		/// <summary>
		/// A sellMoneyMag_ of 100 leaves the fee unscaled in GetFee. A compBlock_ of -1 disables
		/// block compatibility, and a skill_ of -1 makes CheckHaveUseMainSkill false.
		/// </summary>
		public int rareBoost_, sellMoneyMag_ = 100, compBlock_ = -1, skill_ = -1;
		public bool baseFlag_, waitAllCharaCome_, eatFlag_, playMachine_, haveInfinity_, cantReflect_;
		public bool lock_first_, firstDiscover_, wood_, light_, default_, blockCompShow_;
		public int[] targetAge_ = new int[4];	// 子供,若者,中年,老人の利用率％
		public int[] boostAgePop_ = new int[4];
		public int[] progressSta_ = new int[4];	// 体力,IQ,センス,魅力の目標値
		/// <summary>
		/// An item of -1 in a slot makes GetGatherItem skip that slot.
		/// </summary>
		public int[][] gatherItemList_ = { new int[] { 0, 0, -1 }, new int[] { 0, 0, -1 }, new int[] { 0, 0, -1 } };	// 発見Lv,確率,アイテム
		/// <summary>
		/// A lock kind of -1 means no condition, and CheckLock passes it.
		/// </summary>
		public int lock_kind_1_ = -1, lock_val_1_, lock_val_1b_;
		public int lock_kind_2_ = -1, lock_val_2_, lock_val_2b_;
		public int lock_kind_3_ = -1, lock_val_3_, lock_val_3b_;
		public int lock_kind_4_ = -1, lock_val_4_, lock_val_4b_;
		public string useTalk_ = "null";
		public int image_w, image_h;

		// レベル（マスター側で管理、設置物へは ReCulcChipParam でコピー）
		public int lv_, exp_, nextLvExp_;

		// 設置物
		public float x_, y_, z_;
		/// <summary>
		/// Direction 2 is the only value that swaps the footprint, moves the front tile and selects
		/// draw frame 1.
		/// </summary>
		public int dir_ = 3;
		/// <summary>
		/// A value of -1 means unassigned; Copy then takes the next number from
		/// GameForm.totalChipProductId_.
		/// </summary>
		public int productId_ = -1;
		public int frame_, dontDrawFrame_, limitDepth_;
		public bool constFinish_, setFirst_, challenge_, useOk_, usingNow_, reachedPeak_, emitOptItem_, crashRare_, animNow_;
		public int opt_, mCostTotal_, benefit_, useCount_;
		public int useHumanAmount_, seekHumanAmount_, useChipOKAmount_;
		public int[] needBuildBlockReserv_ = new int[Block.KIND_ALL];
		public Vector<int> baseItems_ = new Vector<int>();
		public Vector<int> haveSpot_ = new Vector<int>();	// 成立しているスポットの種類
		public int blockBoost_;
		/// <summary>
		/// This is the footprint after rotation, and it is valid only after SetSize has run.
		/// </summary>
		int sizeNowW_ = 1, sizeNowH_ = 1;

		public Chip() {
		}

		/// <summary>
		/// Copy overwrites every master field and the level, and assigns a product id because
		/// productId_ is still -1. The position is set afterwards.
		/// </summary>
		public Chip(int kind, double x, double y) {
			AppData.GetTargetChip(kind).Copy(this);
			x_ = (float)x;
			y_ = (float)y;
			SetSize();
		}

		public Chip(string src) {
			Load(src);
		}

		/// <summary>
		/// Parses column i, then advances the caller's cursor through ref.
		/// </summary>
		int Next(string[] d, ref int i) {
			return JInteger.ParseInt(d[i++]);
		}

		// 列順は src/res/jar/Chip.txt 参照（1行1種類、タブ区切り）
		public void Load(string src) {
			// Each row consumes 96 columns: 83 fixed values, 12 lock values and the talk string. A
			// shorter row fails at its first missing column.
			int i = 0;
			string[] d = StringUtil.Split(src, "\t");
			id_ = Next(d, ref i);
			// For masters, the row id is the kind.
			kind_ = id_;
			name_ = d[i++];
			type_ = Next(d, ref i); rare_ = Next(d, ref i);
			sizeW_ = Next(d, ref i); sizeH_ = Next(d, ref i);
			fee_ = Next(d, ref i); maintCost_ = Next(d, ref i); digCost_ = Next(d, ref i); entranceFee_ = Next(d, ref i);
			pop_ = Next(d, ref i); quality_ = Next(d, ref i);
			sport_ = Next(d, ref i); nature_ = Next(d, ref i); fun_ = Next(d, ref i); comfort_ = Next(d, ref i);
			scene_ = Next(d, ref i); charm_ = Next(d, ref i); atmos_ = Next(d, ref i); bright_ = Next(d, ref i); clean_ = Next(d, ref i);
			upHuddenSight_ = Next(d, ref i);
			for (int j = 0; j < 5; j++) p_[j] = Next(d, ref i);
			for (int j = 0; j < 5; j++) gousei_[j] = Next(d, ref i);
			aroundEffKind_ = Next(d, ref i); aroundEffMass_ = Next(d, ref i); aroundEffVal_ = Next(d, ref i);
			woodEffKind_ = Next(d, ref i); woodEffVal_ = Next(d, ref i);
			maxUseAmount_ = Next(d, ref i); useInterest_ = Next(d, ref i); useTime_ = Next(d, ref i);
			useState_ = Next(d, ref i); useSeb_ = Next(d, ref i);
			acquireExp_ = Next(d, ref i); haveExp_ = Next(d, ref i); waterAmount_ = Next(d, ref i);
			firstHave_ = Next(d, ref i); openGroup_ = Next(d, ref i);
			rareBoost_ = Next(d, ref i); sellMoneyMag_ = Next(d, ref i); compBlock_ = Next(d, ref i); skill_ = Next(d, ref i);
			baseFlag_ = Next(d, ref i) != 0; waitAllCharaCome_ = Next(d, ref i) != 0; eatFlag_ = Next(d, ref i) != 0;
			playMachine_ = Next(d, ref i) != 0; haveInfinity_ = Next(d, ref i) != 0; cantReflect_ = Next(d, ref i) != 0;
			lock_first_ = Next(d, ref i) != 0; firstDiscover_ = Next(d, ref i) != 0;
			wood_ = Next(d, ref i) != 0; light_ = Next(d, ref i) != 0; default_ = Next(d, ref i) != 0;
			for (int j = 0; j < 4; j++) targetAge_[j] = Next(d, ref i);
			for (int j = 0; j < 4; j++) boostAgePop_[j] = Next(d, ref i);
			for (int j = 0; j < 4; j++) progressSta_[j] = Next(d, ref i);
			for (int j = 0; j < 3; j++) {
				for (int k = 0; k < 3; k++) gatherItemList_[j][k] = Next(d, ref i);
			}
			lock_kind_1_ = Next(d, ref i); lock_val_1_ = Next(d, ref i); lock_val_1b_ = Next(d, ref i);
			lock_kind_2_ = Next(d, ref i); lock_val_2_ = Next(d, ref i); lock_val_2b_ = Next(d, ref i);
			lock_kind_3_ = Next(d, ref i); lock_val_3_ = Next(d, ref i); lock_val_3b_ = Next(d, ref i);
			lock_kind_4_ = Next(d, ref i); lock_val_4_ = Next(d, ref i); lock_val_4b_ = Next(d, ref i);
			useTalk_ = d[i++];
			// This value is derived from compBlock_ rather than read from a column.
			blockCompShow_ = compBlock_ >= 0;
			// Width is (w+h)*28 and height is (w+h)*14+20. For example, a 2x1 chip is 84 by 62.
			image_w = GetChipImgWidth(sizeW_, sizeH_);
			image_h = (sizeW_ + sizeH_) * 14 + 20;
			// At level 0 with no exp, this equals GetNeedExpSum(1) - 0, which is 100.
			nextLvExp_ = GetNeedExp(0);
		}

		// dstへマスターデータとレベルをコピー（位置・向きは残す。製造番号が無ければ振る）
		public void Copy(Chip dst) {
			dst.id_ = id_; dst.kind_ = kind_; dst.name_ = name_; dst.type_ = type_; dst.rare_ = rare_;
			dst.sizeW_ = sizeW_; dst.sizeH_ = sizeH_;
			dst.fee_ = fee_; dst.maintCost_ = maintCost_; dst.digCost_ = digCost_; dst.entranceFee_ = entranceFee_;
			dst.pop_ = pop_; dst.quality_ = quality_; dst.sport_ = sport_; dst.nature_ = nature_; dst.fun_ = fun_; dst.comfort_ = comfort_;
			dst.scene_ = scene_; dst.charm_ = charm_; dst.atmos_ = atmos_; dst.bright_ = bright_; dst.clean_ = clean_;
			dst.upHuddenSight_ = upHuddenSight_;
			// These two arrays are cloned, so dst owns its copies.
			dst.p_ = (int[])p_.Clone(); dst.gousei_ = (int[])gousei_.Clone();
			dst.aroundEffKind_ = aroundEffKind_; dst.aroundEffMass_ = aroundEffMass_; dst.aroundEffVal_ = aroundEffVal_;
			dst.woodEffKind_ = woodEffKind_; dst.woodEffVal_ = woodEffVal_;
			dst.maxUseAmount_ = maxUseAmount_; dst.useInterest_ = useInterest_; dst.useTime_ = useTime_;
			dst.useState_ = useState_; dst.useSeb_ = useSeb_;
			dst.acquireExp_ = acquireExp_; dst.haveExp_ = haveExp_; dst.waterAmount_ = waterAmount_;
			dst.firstHave_ = firstHave_; dst.openGroup_ = openGroup_;
			dst.rareBoost_ = rareBoost_; dst.sellMoneyMag_ = sellMoneyMag_; dst.compBlock_ = compBlock_; dst.skill_ = skill_;
			dst.baseFlag_ = baseFlag_; dst.waitAllCharaCome_ = waitAllCharaCome_; dst.eatFlag_ = eatFlag_;
			dst.playMachine_ = playMachine_; dst.haveInfinity_ = haveInfinity_; dst.cantReflect_ = cantReflect_;
			dst.lock_first_ = lock_first_; dst.firstDiscover_ = firstDiscover_;
			dst.wood_ = wood_; dst.light_ = light_; dst.default_ = default_; dst.blockCompShow_ = blockCompShow_;
			// These four arrays are assigned by reference, so every placed chip shares the
			// master's arrays. A write through any one of them is seen by all.
			dst.targetAge_ = targetAge_; dst.boostAgePop_ = boostAgePop_; dst.progressSta_ = progressSta_;
			dst.gatherItemList_ = gatherItemList_;
			dst.lock_kind_1_ = lock_kind_1_; dst.lock_val_1_ = lock_val_1_; dst.lock_val_1b_ = lock_val_1b_;
			dst.lock_kind_2_ = lock_kind_2_; dst.lock_val_2_ = lock_val_2_; dst.lock_val_2b_ = lock_val_2b_;
			dst.lock_kind_3_ = lock_kind_3_; dst.lock_val_3_ = lock_val_3_; dst.lock_val_3b_ = lock_val_3b_;
			dst.lock_kind_4_ = lock_kind_4_; dst.lock_val_4_ = lock_val_4_; dst.lock_val_4b_ = lock_val_4b_;
			dst.useTalk_ = useTalk_;
			dst.image_w = image_w; dst.image_h = image_h;
			dst.lv_ = lv_; dst.exp_ = exp_; dst.nextLvExp_ = nextLvExp_;
			// The id is assigned only when unset, so copying into a chip that already has an id
			// keeps its identity.
			if (dst.productId_ < 0) {
				dst.productId_ = GameForm.totalChipProductId_++;
			}
			// Recomputes the footprint from dst's own dir_, which Copy does not change.
			dst.SetSize();
		}

		// セーブデータ用（マスターはレベル、設置物は状態を保存）
		public void Serialize(OutputStream os) {
			StreamUtil.WriteInt(os, kind_);
			StreamUtil.WriteInt(os, productId_);
			StreamUtil.WriteFloat(os, x_);
			StreamUtil.WriteFloat(os, y_);
			StreamUtil.WriteFloat(os, z_);
			StreamUtil.WriteInt(os, dir_);
			StreamUtil.WriteInt(os, lv_);
			StreamUtil.WriteInt(os, exp_);
			StreamUtil.WriteBoolean(os, constFinish_);
			StreamUtil.WriteBoolean(os, setFirst_);
			StreamUtil.WriteBoolean(os, challenge_);
			StreamUtil.WriteInt(os, opt_);
			StreamUtil.WriteInt(os, benefit_);
			StreamUtil.WriteInt(os, useCount_);
			StreamUtil.WriteInt(os, mCostTotal_);
			// These three master values are saved so that Deserialize can restore them after Copy
			// has replaced them with the master's values.
			StreamUtil.WriteInt(os, aroundEffMass_);
			StreamUtil.WriteInt(os, sellMoneyMag_);
			StreamUtil.WriteInt(os, rareBoost_);
			StreamUtil.WriteInt(os, baseItems_.Size());
			for (int i = 0; i < baseItems_.Size(); i++) {
				StreamUtil.WriteInt(os, baseItems_.ElementAt(i));
			}
		}

		public void Deserialize(InputStream stream) {
			// The kind is read first because it selects the master to copy from.
			int kind = StreamUtil.ReadInt(stream);
			// productId_ is read before Copy, so Copy keeps a saved id and assigns a new one only
			// when the saved id is -1.
			productId_ = StreamUtil.ReadInt(stream);
			Chip master = AppData.GetTargetChip(kind);
			// Deserializing into the master itself skips the self-copy. Copy runs before the
			// remaining reads, so saved values override master values.
			if (master != null && master != this) {
				master.Copy(this);
			}
			// kind_ is set explicitly so it holds even when no master was found.
			kind_ = kind;
			x_ = StreamUtil.ReadFloat(stream);
			y_ = StreamUtil.ReadFloat(stream);
			z_ = StreamUtil.ReadFloat(stream);
			dir_ = StreamUtil.ReadInt(stream);
			lv_ = StreamUtil.ReadInt(stream);
			exp_ = StreamUtil.ReadInt(stream);
			constFinish_ = StreamUtil.ReadBoolean(stream);
			setFirst_ = StreamUtil.ReadBoolean(stream);
			challenge_ = StreamUtil.ReadBoolean(stream);
			opt_ = StreamUtil.ReadInt(stream);
			benefit_ = StreamUtil.ReadInt(stream);
			useCount_ = StreamUtil.ReadInt(stream);
			mCostTotal_ = StreamUtil.ReadInt(stream);
			aroundEffMass_ = StreamUtil.ReadInt(stream);
			sellMoneyMag_ = StreamUtil.ReadInt(stream);
			rareBoost_ = StreamUtil.ReadInt(stream);
			// The list is cleared first, so a repeated Deserialize does not append duplicates.
			baseItems_.RemoveAllElements();
			int n = StreamUtil.ReadInt(stream);
			for (int i = 0; i < n; i++) {
				baseItems_.AddElement(StreamUtil.ReadInt(stream));
			}
			// Recomputes the remainder from cumulative totals. For example, at lv 2 with exp 350,
			// the threshold GetNeedExpSum(3) is 600, which gives 250.
			nextLvExp_ = GetNeedExpSum(lv_ + 1) - exp_;
			// The footprint is recomputed only after dir_ has been restored.
			SetSize();
		}

		//---------------------------------------------------------------------
		// サイズ・位置
		//---------------------------------------------------------------------
		// 向き2は幅と奥行きが入れ替わる
		public void SetSize() {
			// For example, a 3x1 chip facing direction 2 occupies 1x3.
			sizeNowW_ = (dir_ == 2) ? sizeH_ : sizeW_;
			sizeNowH_ = (dir_ == 2) ? sizeW_ : sizeH_;
		}
		public int GetSizeW() { return sizeNowW_; }
		public int GetSizeH() { return sizeNowH_; }

		/// <summary>
		/// Projects tile coordinates to screen coordinates. For example, x=2, y=3, z=0 gives qx 140
		/// and qy 14, and each unit of z adds 5 to qy.
		/// </summary>
		public int GetQuaX() { return (int)(28f * (y_ + x_)); }
		public int GetQuaY() { return (int)(14f * (y_ - x_)) + (int)(5f * z_); }

		/// <summary>
		/// Depth ignores z_.
		/// </summary>
		public int CulcDepth() { return (int)((y_ - x_ + 1f) * 14f); }

		/// <summary>
		/// The depth also becomes the height.
		/// </summary>
		public void SetLimitDepth(int depth) {
			limitDepth_ = depth;
			z_ = depth;
		}

		public int GetDrawFrameFromDir() { return (dir_ == 2) ? 1 : 0; }

		// 利用開始地点（正面のマス）
		public int GetStartX() { return (int)x_ + UseEndMoveX(); }
		public int GetStartY() { return (int)y_ + UseEndMoveY(); }
		public int UseEndMoveX() { return (dir_ == 2) ? -1 : 0; }
		public int UseEndMoveY() { return (dir_ == 2) ? 0 : 1; }

		//---------------------------------------------------------------------
		// パラメータ
		//---------------------------------------------------------------------
		public string GetName() { return name_; }
		public new int GetType() { return type_; }
		public int GetLv() { return lv_; }
		/// <summary>
		/// This uses integer math. At lv 3, a base of 25 gives 25*13/10 = 32, and level 0 leaves
		/// the value unchanged. Only sport, nature, fun and comfort scale with level.
		/// </summary>
		int LvUp(int v) { return v * (10 + lv_) / 10; }	// レベル1ごとに1割増し
		public int GetParamSport_() { return LvUp(sport_); }
		public int GetParamNature_() { return LvUp(nature_); }
		public int GetParamFun_() { return LvUp(fun_); }
		public int GetParamComfort_() { return LvUp(comfort_); }
		public int GetParamScene() { return scene_; }
		public int GetParamCharm() { return charm_; }
		public int GetParamAtmos() { return atmos_; }
		public int GetParamBright_() { return bright_; }
		public int GetParamClean_() { return clean_; }
		public int GetP_nature_() { return p_[0]; }
		public int GetP_water_() { return p_[1]; }
		public int GetP_stone_() { return p_[2]; }
		public int GetP_metal_() { return p_[3]; }
		public int GetP_fire_() { return p_[4]; }
		public int[] GetGouseiParam() { return gousei_; }
		public int GetPop() { return pop_; }
		public int GetQuality() { return quality_; }
		public int GetHiddenSight() { return upHuddenSight_; }
		public int GetMaintCost() { return maintCost_; }
		public int GetWaterAmount() { return waterAmount_; }
		public int GetAcquireExp() { return acquireExp_; }
		public int[] GetProgressStaList() { return progressSta_; }
		public int GetBoostAgePopChild() { return boostAgePop_[0]; }
		public int GetBoostAgePopYoung() { return boostAgePop_[1]; }
		public int GetBoostAgePopMiddle() { return boostAgePop_[2]; }
		public int GetBoostAgePopElder() { return boostAgePop_[3]; }
		public int GetRareFromKind(int kind) { return AppData.GetTargetChip(kind).rare_; }

		/// <summary>
		/// The brackets are under 13, 13 to 19, 20 to 59, and 60 and over.
		/// </summary>
		public int GetTargetAgePercent(int age) {
			if (age < 13) return targetAge_[0];
			if (age < 20) return targetAge_[1];
			if (age < 60) return targetAge_[2];
			return targetAge_[3];
		}

		public int GetEntranceFee() { return entranceFee_; }
		/// <summary>
		/// Both overloads ignore their arguments.
		/// </summary>
		public int GetEntranceFee(int x, int y) { return entranceFee_; }
		public int GetEntranceFee(Block b) { return entranceFee_; }

		// 相性のよいブロックの上に置かれているか
		public bool CheckBlockCompUp(Block b) { return b != null && compBlock_ >= 0 && b.kind_ == compBlock_; }

		public bool IsWood() { return wood_; }
		public bool IsLight() { return light_; }
		public bool IsDefaultChip() { return default_; }
		public bool IsOnlyObject() { return maxUseAmount_ <= 0; }
		public bool IsChallengeNow() { return challenge_; }
		public bool IsShowEnableInfo() { return !default_; }
		public bool CheckHaveUseMainSkill() { return skill_ >= 0; }

		// 開拓済みで制限エリア内の完成した施設
		public bool CheckEnable() {
			// Uses the truncated tile position for both the open-map check and the restrict-area
			// check.
			return constFinish_ && GameForm.GetOpenMap((int)x_, (int)y_) && GameForm.CheckInnerRestrictArea((int)x_, (int)y_);
		}
		/// <summary>
		/// Also excludes kinds with a negative rarity.
		/// </summary>
		public bool CheckEnable2() { return CheckEnable() && rare_ >= 0; }

		public bool CheckAchieveLockChipAll() {
			// Only lock kind 0 scales its value by the unlock count plus one. For example, a value
			// of 50 after two unlocks needs 150.
			int mul = GameForm.chipUnlockCount_[kind_] + 1;
			return CheckLock(lock_kind_1_, lock_val_1_, lock_val_1b_, mul) && CheckLock(lock_kind_2_, lock_val_2_, lock_val_2b_, mul)
				&& CheckLock(lock_kind_3_, lock_val_3_, lock_val_3b_, mul) && CheckLock(lock_kind_4_, lock_val_4_, lock_val_4b_, mul);
		}
		static bool CheckLock(int kind, int val, int valb, int mul) {
			if (kind < 0) return true;
			return GameForm.CheckAchieveLock(kind, kind == 0 ? val * mul : val, valb);
		}

		// 同じエリアにスポットの3種類（-1は不要）がそろえば成立。初めての成立は発表する
		public void CheckSpot() {
			// A chip with no area forms no spots. Only spots that list this kind in their first
			// three entries are checked.
			int area = GameForm.GetAreaProductId((int)x_, (int)y_);
			if (area == -1) return;
			for (int s = 0; s < GameForm.spotAll_.Size(); s++) {
				int[] need = GameForm.spotAll_.ElementAt(s);
				if (need[0] != kind_ && need[1] != kind_ && need[2] != kind_) continue;
				bool ok = true;
				for (int n = 0; n < need.Length && ok; n++) {
					// Each non-negative required kind must be placed somewhere in the same area.
					// The search covers all of GameForm.allChips_.
					ok = need[n] < 0 || ExistInArea(need[n], area);
				}
				// Skipping spots already recorded keeps haveSpot_ free of duplicates. The
				// spotZukan_ flag announces each spot only once across all chips.
				if (!ok || HaveSpot(s)) continue;
				haveSpot_.AddElement(s);
				if (!GameForm.spotZukan_[s]) {
					GameForm.SetSpotZukan(s, true);
					GameForm.SetSpotInfo(s);
					GameForm.AddSpotOccurChip(this);
				}
			}
		}
		bool HaveSpot(int s) {
			for (int i = 0; i < haveSpot_.Size(); i++) {
				if (haveSpot_.ElementAt(i) == s) return true;
			}
			return false;
		}
		/// <summary>
		/// Scans every placed chip, so each required kind costs one full pass.
		/// </summary>
		static bool ExistInArea(int kind, int area) {
			for (int i = 0; i < GameForm.allChips_.Size(); i++) {
				Chip c = GameForm.allChips_.ElementAt(i);
				if (c.kind_ == kind && GameForm.GetAreaProductId((int)c.x_, (int)c.y_) == area) return true;
			}
			return false;
		}

		// 足元で相性のよいブロックのマス数
		public void CulcAroundBlockBoost() {
			// Counts compatible blocks under the footprint, which extends toward +x and -y. For
			// example, a 2x2 chip at (10,10) checks x 10 to 11 and y 10 down to 9. Tiles outside 0
			// to 59 are skipped.
			blockBoost_ = 0;
			if (compBlock_ < 0) return;
			for (int x = (int)x_; x < (int)x_ + sizeNowW_; x++) {
				for (int y = (int)y_; y > (int)y_ - sizeNowH_; y--) {
					if (x < 0 || y < 0 || x >= 60 || y >= 60) continue;
					if (CheckBlockCompUp(GameForm.GetBlockPos(x, y))) blockBoost_++;
				}
			}
		}

		public void Update() {
			// frame_ wraps at 10000, but dontDrawFrame_ keeps counting.
			frame_ = (frame_ + 1) % 10000;
			dontDrawFrame_++;
		}

		// ゲーム開始時に利用状況を初期化
		public void OpenInit() {
			useHumanAmount_ = 0;
			seekHumanAmount_ = 0;
			useChipOKAmount_ = 0;
			reachedPeak_ = false;
			usingNow_ = false;
			useOk_ = false;
			animNow_ = false;
		}

		//---------------------------------------------------------------------
		// レベル
		//---------------------------------------------------------------------
		public int GetNeedExp(int lv) { return (lv + 1) * 100; }
		public int GetNeedExpSum(int lv) {
			int sum = 0;
			for (int i = 0; i < lv; i++) sum += GetNeedExp(i);
			return sum;
		}
		public int GetNextExp() { return GetNeedExp(lv_); }

		public bool AddExp(int exp) { return AddExp(exp, false); }

		// レベルが上がったらtrue
		public bool AddExp(int exp, bool use) {
			bool up = false;
			exp_ += exp;
			// One gain can cross several levels. For example, from lv 0 a gain of 350 passes 100
			// and 300 but not 600, which ends at lv 2 with nextLvExp_ 250. At LV_MAX the loop
			// stops, but exp_ still accumulates.
			while (lv_ < LV_MAX && exp_ >= GetNeedExpSum(lv_ + 1)) {
				lv_++;
				up = true;
			}
			nextLvExp_ = GetNeedExpSum(lv_ + 1) - exp_;
			if (up) {
				// The recalculation is reserved only when the level actually rose.
				GameForm.ReservReCulcChip(kind_);
			}
			return up;
		}

		//---------------------------------------------------------------------
		// 収支・利用
		//---------------------------------------------------------------------
		public int GetFee(int income) {
			// The fee is scaled by a percentage, truncated, then capped at income. For example,
			// fee_ 120 at 150 gives 180, and an income of 100 returns 100.
			int fee = fee_ * sellMoneyMag_ / 100;
			return (fee > income) ? income : fee;
		}
		public void AddBenefit(int amount) { benefit_ += amount; }
		public void SubBenefit(int amount) { benefit_ -= amount; }
		public int GetBenefit() { return benefit_; }
		public void InitBenefit() { benefit_ = 0; }
		public void AddUseCount(int n) { useCount_ += n; }
		public void SubUseCount(int n) { useCount_ -= n; }
		public int GetUseCount() { return useCount_; }
		public void AddUseHumanAmount(int n) { useHumanAmount_ += n; }
		public void SubUseHumanAmount(int n) { useHumanAmount_ -= n; }
		public int GetUseHumanAmount() { return useHumanAmount_; }
		public void AddSeekHumanAmount(int n) { seekHumanAmount_ += n; }

		// 向かっている人数と利用中の人数が定員未満
		public bool CheckSeekUseOk() { return seekHumanAmount_ + useHumanAmount_ < maxUseAmount_; }

		// 全員集合型は定員がそろうまで始めない
		public bool UseStartOk(int productId) {
			// The call fails for any other placed instance, whatever its waiting state.
			if (productId != productId_) return false;
			return !waitAllCharaCome_ || reachedPeak_;
		}

		public int GetUseSebMaxFrame() { return useTime_; }
		public int GetUseState() { return useState_; }
		public int GetUseDirection() { return dir_; }
		public int GetUseWaitDir(int order) { return dir_; }
		public int GetUseSeb(int order) { return useSeb_; }
		/// <summary>
		/// Speech falls at a quarter of useTime_ and money at half, both truncated. For example, a
		/// useTime_ of 40 gives 10 and 20.
		/// </summary>
		public int GetFukidashiTiming() { return useTime_ / 4; }
		public int GetMoneyTiming() { return useTime_ / 2; }
		public int[] GetFukidashiPos() { return new int[] { int.MaxValue, int.MaxValue }; }
		public int[] GetMoneyPos() { return new int[] { int.MaxValue, int.MaxValue }; }
		public string GetUseTalk() { return useTalk_; }
		public Vector<string> GetUseTalkAll() {
			Vector<string> list = new Vector<string>();
			list.AddElement(useTalk_);
			return list;
		}

		// 利用位置（施設の中央）
		float UseX() { return x_ + (sizeNowW_ - 1) / 2f; }
		float UseY() { return y_ - (sizeNowH_ - 1) / 2f; }

		// 人の位置(x,y)から利用位置までの距離（フレーム数の目安）
		public int GetUseChipPosDis(int x, int y) {
			// Manhattan distance to the centre times 8, truncated.
			return (int)((System.Math.Abs(UseX() - x) + System.Math.Abs(UseY() - y)) * 8f);
		}

		// posFrameかけて利用位置まで進む1フレームの移動量と向き
		public float[] GetUseChipPos(int order, int posFrame, int x, int y) {
			// A non-positive frame count is treated as 1, which avoids dividing by zero.
			if (posFrame <= 0) posFrame = 1;
			float vx = (UseX() - x) / posFrame;
			float vy = (UseY() - y) / posFrame;
			return new float[] { vx, vy, Dir(vx, vy) };
		}

		// 画面座標(qx,qy)から施設の正面のマス(x_,y_)までの距離
		public int GetUseChipPosDis2(int qx, int qy) {
			int dx = System.Math.Abs(GetQuaX() - qx);
			int dy = System.Math.Abs(GetQuaY() - qy);
			return (dx + dy) / 4;
		}

		// frameかけて正面のマスへ降りる1フレームの移動量と向き
		public float[] GetUseChipPos2(int frame, int qx, int qy) {
			if (frame <= 0) frame = 1;
			float dqx = GetQuaX() - qx;
			float dqy = GetQuaY() - qy;
			// Inverts GetQuaX/GetQuaY. Because qx/56 = (x+y)/2 and qy/28 = (y-x)/2, their
			// difference recovers x and their sum recovers y.
			float vx = (dqx / 56f - dqy / 28f) / frame;
			float vy = (dqx / 56f + dqy / 28f) / frame;
			return new float[] { vx, vy, Dir(vx, vy) };
		}

		/// <summary>
		/// Picks the dominant axis, with ties going to y. Positive x gives 1 and negative x gives
		/// 2; positive y gives 3, and anything else, including no movement, gives 0.
		/// </summary>
		static float Dir(float vx, float vy) {
			if (System.Math.Abs(vx) > System.Math.Abs(vy)) return (vx > 0) ? 1 : 2;
			return (vy > 0) ? 3 : 0;
		}

		// 採取：発見レベルに達した枠を確率で引く
		public Item GetGatherItem() {
			// The level lives on the master, so the master's level is used whenever one exists.
			Chip master = AppData.GetTargetChip(kind_);
			int lv = (master != null) ? master.lv_ : lv_;
			for (int i = 0; i < 3; i++) {
				int[] g = gatherItemList_[i];
				// Slots whose item is below 0 or at least 1000 are skipped, as are slots above the
				// current level. Slots are tried in order and the first hit wins.
				if (g[2] < 0 || g[2] >= 1000 || lv < g[0]) continue;
				// Each slot's chance is its rate plus rareBoost_, compared against
				// AppData.Random(100).
				if (AppData.Random(100) < g[1] + rareBoost_) {
					return new Item(g[2], (double)x_, (double)y_, (double)z_);
				}
			}
			return null;
		}

		public bool IsHaveBurstItem() { return baseItems_.Size() > 0; }

		// 拠点に持ち込まれたアイテム
		public void AddBaseItem(Item item) {
			// Only the item kind is stored.
			baseItems_.AddElement(item.kind_);
		}

		// 撤去時に持ち込まれたアイテムをばらまく
		public void BurstItem() {
			for (int i = 0; i < baseItems_.Size(); i++) {
				// Items drop 2 below the chip's z. The list is then cleared, so a second burst
				// drops nothing.
				GameForm.dangeonItems_.AddElement(new Item(baseItems_.ElementAt(i), x_, y_, z_ - 2, true));
			}
			baseItems_.RemoveAllElements();
		}

		//---------------------------------------------------------------------
		// 描画
		//---------------------------------------------------------------------
		public static int GetSebFromKind(int kind) { return kind; }
		public int GetSebId() { return GetSebFromKind(kind_); }
		public int GetImgId() { return kind_; }
		public int GetChangeDrawSeb() { return GetSebId(); }
		public static int GetChipImgWidth(int kind) {
			Chip c = AppData.GetTargetChip(kind);
			return GetChipImgWidth(c.sizeW_, c.sizeH_);
		}
		/// <summary>
		/// Each footprint tile adds 28 pixels of width.
		/// </summary>
		static int GetChipImgWidth(int w, int h) { return (w + h) * 28; }

		public void Draw(Graphics g, int x, int y, int frame) {
			// frame is ignored; the drawn frame depends only on direction.
			apdat_.resChip_.DrawSeb(g, x, y, GetSebId(), GetDrawFrameFromDir());
		}
		public void DrawOrgImg(Graphics g, int x, int y, int dir) {
			apdat_.resChipOrg_.DrawSeb(g, x, y, GetSebId(), (dir == 2) ? 1 : 0);
		}
		public void DrawChip2(Graphics g, int x, int y) {
			apdat_.resChip_.DrawSeb(g, x, y, GetSebId(), 0);
		}
		public static void DrawChip(Graphics g, int kind, int x, int y) {
			AppData.GetInstance().resChipOrg_.DrawSeb(g, x, y, GetSebFromKind(kind), 0);
		}
		public static void DrawChipOnlyScaled(Graphics g, int kind, int x, int y, float mag) {
			// mag is ignored, and the chip is drawn at its normal size.
			DrawChip(g, kind, x, y);
		}
		public static void DrawChipScaled(Graphics g, int kind, int x, int y, float mag, int trans) {
			g.SetRenderMode(1, 255 - trans, trans);
			DrawChip(g, kind, x, y);
			g.SetRenderMode();
		}
	}
}
