/*
 * Holds the shared static and per-form state of the park game, plus small helpers that read and
 * change it. The map helpers work on 60x60 grids indexed [y][x] and check bounds with
 * CheckInnerMap first. Other groups keep monthly totals, unlock flags, the challenge in progress,
 * a queue of band visits, road-building cost and contest point sums. Several results depend on
 * call order: CulcConcPointList fills the AllBlock sums that GetConcEvaVal_*, the contest points
 * and CulcBlockBonusStaySum read.
 */
using java.util;
using bririlin.unity.graphics;
using bririlin.unity.ui;
using Assets.Scripts.data;
using data;
using game;
using main;

namespace form
{
	// GameForm のうち定数・状態と小さな処理 (値は呼び出し側の使い方から)
	public partial class GameForm : MyFormBase
	{
		// 数値の定数 (同じ値の定数が一つの名前にまとめられている)
		public static int ADD_FEVER_WIN_CONCOUR = 9999;	// 範囲の始点の初期値 / フィーバー中の来客上限
		public static int BOTTOM_RAISE = 0;
		public static int CANT_PASS_WATER_AMOUNT = 60;	// マップの幅でもある
		public static int CHALLENGE_STOP_HOUR = 20;
		public static int CONTEST_NEW_ALL = 255;
		public static int DIG_DRAW_Y = 22;
		public static int FEVER_TIME_MAX = 1000;
		public static int MAP_DEPTH_ALL = 3;
		public static int NEED_FEE_3 = 1500;
		public static int NEED_FEE_4 = 3600;
		public int NEED_FEE_5 = 2500;
		public static int NEED_P_2 = 380;			// 500 までの区間の終わりの値
		public static int NEED_P_3 = 680;
		public static int NEED_P_4 = 1190;
		public static int SAVE_DATA_EX_15 = 15;
		public static int SAVE_DATA_EX_16 = 16;
		public static int SAVE_DATA_EX_17 = 17;
		public static int SAVE_DATA_EX_18 = 18;
		public static int SAVE_DATA_EX_19 = 19;
		public static int SAVE_DATA_EX_21 = 21;
		public static int SAVE_DATA_EX_GAMESPEED = 13;
		public static int SAVE_DATA_EX_SUMMON_ANIMAL_SELECT = 14;
		public static int TOUCH_BAR_AREA = 30;
		public int BOTTOM_INFO_OFF_ZURE_Y = 45;
		public static int BUILD_BOTTOM_LIST_HEIGHT = 136;
		public float SCROLL_CAM_PER_TIME = 4f;
		public int SOFT_NONE = -1;
		public string STATUS_NAME_1 = "清潔";
		// 情報アイコンの動き (経過フレームごと, SAVE_DATA_EX_GAMESPEED フレーム分)
		public int[] INFO_MOVE_X = new int[13];
		public int[] INFO_MOVE_Y = { 4, 4, 3, 3, 2, 2, 2, 1, 1, 1, 0, 0, 0 };
		/// <summary>
		/// A 200 by 2 table of strings built through JTool.MakeArray.
		/// </summary>
		public static string[][] FUKIDASHI_DATA = JTool.MakeArray<string[][]>(new int[] { 200, 2 });

		// 公園全体のブロック効果
		public static float AllBlockBright_;
		public static float AllBlockClean_;
		public static float AllBlockComfort_;
		public static float AllBlockFun_;
		public static float AllBlockNature_;
		public static float AllBlockSport_;

		// セーブされる状態
		public static int[] allAnimalAmountList_ = new int[Animal.KIND_ALL];
		/// <summary>
		/// One row of three ints for each animal kind.
		/// </summary>
		public static int[][] allAnimalSummonData_ = JTool.MakeArray<int[][]>(new int[] { Animal.KIND_ALL, 3 });
		public static int[] allAreaAmountList_ = new int[Area.AREA_ALL];
		public static int allCloud_;
		public static int allCouncourAmount_ = 0;
		public static int allEgg_;
		public static int animalAmountSum_;
		public static int areaAmountSum_;
		public static int[][] bandPermitFlag_ = JTool.MakeArray<int[][]>(new int[] { Band.BAND_ALL, 3 });
		public static int[] blockExpAll_ = new int[Block.KIND_ALL];
		public static int[] blockLvAll_ = new int[Block.KIND_ALL];
		public static bool[] blueprintFlag_ = new bool[Chip.KIND_CHIP_ALL];
		public static int[] chipUnlockCount_ = new int[Chip.KIND_CHIP_ALL];
		public static int[][] digBlockDontGetItem_ = JTool.MakeArray<int[][]>(new int[] { Block.KIND_ALL, 5 });
		public static bool enableGather_;
		public static int[] existChipAmount_ = new int[Chip.KIND_CHIP_ALL];
		public static int[] haveBlockAll_ = new int[Block.KIND_ALL];
		public static int[] haveChipAll_ = new int[Chip.KIND_CHIP_ALL];
		public static int haveWaterAmount_;
		public static int karugamoParentAmount_;
		public static int[][] listChipAll_ = JTool.MakeArray<int[][]>(new int[] { Chip.KIND_CHIP_ALL, 3 });
		public static int souhyouHighScoreHeal_;
		public static int souhyouHighScoreIncome_;
		public static int souhyouHighScoreSatisfy_;
		public static int souhyouRankHighScore_;

		// フォント
		public static Font font10px_;
		public Font font11px_;
		public static Font font12px_;
		public static Font font14px_;
		public Font font20px_;
		public Font font7px_;
		public Font font8px_;
		public static Font font9px_;

		// 画面・操作の状態
		public static int frame_;
		public static new int select_;
		public static int height_;
		public static int width_;
		public static Block placeBlock_;
		public static int preSelect_;
		public static int readyValue_;
		public SubForm menu_;
		public Offscreen offscreen_;
		public Vector<Block> blockList = new Vector<Block>();
		public Vector<Block> blockList2 = new Vector<Block>();
		public Block cursorBlock_;
		public int[][] lightMap_;
		public JRandom random_ = new JRandom();
		public bool autoSave_;
		public int beforeTouchType_;
		public int buildPaintMode_;
		public bool cantTouchBottomInfo_;
		public bool changePaintModeRect_;
		public bool constNow_;
		public int constX_;
		public int constY_;
		public int constZ_;
		public int digAddFrame_;
		public bool dontSetChip_;
		public bool dontdontSetChip_;
		public int drawExplodeFrame_;
		public float dxSum_;
		public float dySum_;
		public bool enableListDrag_;
		public string errFunc_ = string.Empty;
		public int errLine_;
		public int[] getScaleRange_tmp = new int[3];
		public bool isPause_;
		public int loopCounter_;
		public int needDigAreaPower_;
		public int needHaveWater_;
		public int newEx;
		public int nowAreaAmount_;
		public int nowChipAmount_;
		public int oldChipAmount_;
		public int nowCursorX;
		public int nowCursorY;
		public int oldCursorX;
		public int oldCursorY;
		public bool nowSlideDone_;
		public bool nowSlideReduce_;
		public int offHour_;
		public int offMinute_;
		public long offMoney_;
		public int offMonth_;
		public int offSeason_;
		public int offYear_;
		public bool rectTouchFirst_;
		public bool showChipArea_;
		public bool showCursorFlag_;
		public int showInfoChipProductId_;
		public int showInfoPopup_;
		public int state_;
		public int testAnimalH;
		public int testAnimalW;
		public int testAnimalX;
		public int testAnimalY;
		public int testHumanH;
		public int testHumanW;
		public int testHumanX;
		public int testHumanY;
		public int testTouchX;
		public int testTouchY;
		public bool touchAreaActionEnable_;
		public bool touchBuildDrag_;
		public int touchChipFocusOffReady_;
		public bool touchDragCamera_;
		public int touchEndX_;
		public int touchEndY_;
		public int touchStartX_;
		public int touchStartY_;
		public bool updateTopBar_;

		// マップ
		public static bool CheckInnerMap(int x, int y) {
			// With a width of 60, (59, 0) is inside, while (60, 0) and (-1, 0) are not.
			return x >= 0 && y >= 0 && x < CANT_PASS_WATER_AMOUNT && y < CANT_PASS_WATER_AMOUNT;
		}

		public static bool GetOpenMap(int x, int y) {
			// The bounds check runs first, so openMap_ is never indexed out of range.
			return CheckInnerMap(x, y) && openMap_[y][x];
		}

		public static void SetOpenMap(int x, int y) {
			// Cells outside the map are ignored without error.
			if (CheckInnerMap(x, y)) {
				openMap_[y][x] = true;
			}
		}

		// half: 半分だけ開拓 (マスは開くがブロックは残る), redraw: 描き直す
		public void SetOpenMap(int x, int y, bool half, bool redraw) {
			// Opens the cell. With redraw set, it also asks for the edge maps to be rebuilt.
			SetOpenMap(x, y);
			if (redraw) {
				UpdateHutiMap();
			}
		}

		public static void InitOpenMap() {
			for (int y = 0; y < openMap_.Length; y++) {
				for (int x = 0; x < openMap_[y].Length; x++) {
					openMap_[y][x] = false;
				}
			}
		}

		// 最初は制限範囲の内側だけ開いている
		public static void FirstOpenMapSet() {
			// Opens the rows from RESTRICT_AREA_Y to the bottom and the columns left of
			// RESTRICT_AREA_X. It only opens cells, so cells opened earlier stay open.
			for (int y = RESTRICT_AREA_Y; y < CANT_PASS_WATER_AMOUNT; y++) {
				for (int x = 0; x < RESTRICT_AREA_X; x++) {
					SetOpenMap(x, y);
				}
			}
		}

		// 掘れるのは開いたマスとその隣
		public bool IsKaitakuOK(int x, int y) {
			if (!CheckInnerMap(x, y)) {
				return false;
			}
			// Cell (5, 5) is allowed if it or any of its four neighbours is open. Neighbours off
			// the map count as closed, so edge cells do not throw.
			return GetOpenMap(x, y) || GetOpenMap(x - 1, y) || GetOpenMap(x + 1, y) || GetOpenMap(x, y - 1) || GetOpenMap(x, y + 1);
		}

		public bool IsSetChallengeOK(int x, int y) {
			return CheckInnerMap(x, y) && challengeSetOKMap_[y][x];
		}

		public bool CheckSetEggOk(int x, int y) {
			// The && checks stop at the first failure, so map_ is read only after GetOpenMap has
			// confirmed the cell is in range. int.MaxValue is the cell value that CulcWaterQua
			// counts as water.
			return GetOpenMap(x, y) && map_[y][x] != int.MaxValue && GetPointWaterAmount(x, y) < 20 && GetPosDepth(x, y) != 5 && GetAreaKind(x, y) != 14;
		}

		public static void UpdateHutiMap() {
			// Only raises the two flags; nothing is rebuilt here.
			updateHutiFlag_ = true;
			updateAreaHutiFlag_ = true;
		}

		public void InitHutiMap() {
			for (int y = 0; y < hutiMap_.Length; y++) {
				for (int x = 0; x < hutiMap_[y].Length; x++) {
					hutiMap_[y][x] = 0;
				}
			}
			UpdateHutiMap();
		}

		public void SetPlaceBlock(Block b) {
			placeBlock_ = b;
		}

		public static bool IsCameraScrollOnly() {
			return !menuOnOff_;
		}

		public static int GetBottomHumanInfoOffY() {
			// The info panel sits 60 pixels lower while hidden.
			return bottomInfoShow_ ? 0 : 60;
		}

		// エリア
		public static void AddHaveArea(int kind, int amount) {
			// There is no floor here, so a negative amount lowers the count.
			haveAreaAll_[kind] += amount;
		}

		public bool SubHaveArea(int kind) {
			// Returns false and leaves the count alone when it is 0 or less. A count of 1 drops to
			// 0 and returns true.
			if (haveAreaAll_[kind] <= 0) {
				return false;
			}
			haveAreaAll_[kind]--;
			return true;
		}

		// 月ごとの集計
		public static void AddMonthSatisfy(int v) { monthSatisfy_ += v; }
		public static void AddMonthHeal(int v) { monthHeal_ += v; }
		public static void AddMonthIncome(int v) { monthIncome_ += v; }
		public static void AddMonthVisitor(int v) { monthVisitor_ += v; }
		public static int GetMonthSatisfy() { return monthSatisfy_; }
		public static int GetMonthHeal() { return monthHeal_; }
		public static int GetMonthIncome() { return monthIncome_; }
		public static int GetMonthVisitor() { return monthVisitor_; }

		public void InitMonthDataAll() {
			monthSatisfy_ = 0;
			monthHeal_ = 0;
			monthIncome_ = 0;
			monthVisitor_ = 0;
		}

		// 評価の段階 (0..7)
		public int GetCheckMonthlySatisfyGrade(int v) { return GetGrade(v); }
		public int GetCheckMonthlyHealGrade(int v) { return GetGrade(v); }
		/// <summary>
		/// Income is scaled down first, so 2500 is graded as 25.
		/// </summary>
		public int GetCheckMonthlyIncomeGrade(int v) { return GetGrade(v / 100); }
		/// <summary>
		/// Integer average of three grades: 7 + 6 + 5 gives 6, and 5 + 5 + 6 gives 5.
		/// </summary>
		public int GetCheckMonthlyTotalGrade(int sum) { return sum / 3; }

		// 解放
		public static void FirstInitDiscoverJob() {
			// Makes new arrays, each sized by Job.JOB_ALL. Only job 0 starts discovered.
			discoverJobList_ = new bool[Job.JOB_ALL];
			discoverVehicleList_ = new bool[Job.JOB_ALL];
			discoverJobList_[0] = true;
		}

		public static void InitSetFirstSummonableAnimal() {
			summonOKAnimalList_ = new bool[Animal.KIND_ALL];
		}

		public static void SetSummonableAnimal(int kind) {
			// Also reached from a FixEvent script line with command SCR_ANIMAL.
			summonOKAnimalList_[kind] = true;
		}

		public static void InitEnableParts() {
			for (int i = 0; i < enableSyaberu_.Length; i++) {
				enableSyaberu_[i] = false;
			}
			for (int i = 0; i < enableRod_.Length; i++) {
				// Only rod 0 starts enabled; all shovels start disabled.
				enableRod_[i] = i == 0;
			}
		}

		public static void EnableSyaberu(int id) {
			enableSyaberu_[id] = true;
		}

		// 使える一番良い竿
		public static int GetEnableRodId() {
			// Returns the highest enabled index. For {true, false, true} it returns 2, and with
			// none enabled it returns 0.
			int id = 0;
			for (int i = 0; i < enableRod_.Length; i++) {
				if (enableRod_[i]) {
					id = i;
				}
			}
			return id;
		}

		public static void InitHaveRoad() {
			for (int i = 0; i < haveRoad_.Length; i++) {
				haveRoad_[i] = i == 0;
			}
		}

		public static int GetAvailRoadAmount() {
			int n = 0;
			for (int i = 0; i < haveRoad_.Length; i++) {
				if (haveRoad_[i]) {
					n++;
				}
			}
			return n;
		}

		public static void SetChipFirstHave() {
			// Replaces the current counts with each chip's starting amount.
			for (int i = 0; i < Chip.KIND_CHIP_ALL; i++) {
				haveChipAll_[i] = AppData.chipData_[i].firstHave_;
			}
		}

		// チャレンジ・コンクール
		public static void AddNewChallenge(int id) {
			// Also reached from a FixEvent script line with command SCR_CHALLENGE.
			challengeNew_[id] = true;
		}

		public static void AddNewChallengeAll() {
			for (int i = 0; i < challengeNew_.Length; i++) {
				challengeNew_[i] = true;
			}
		}

		public static void SetConcourOK(int id) {
			contestNew_[id] = true;
			// Raises the level to at least 1. An existing level of 3 is kept.
			if (allConcourLv_[id] < 1) {
				allConcourLv_[id] = 1;
			}
		}

		public void FirstInitChallenge() {
			nowChallenge_ = new Challenge();
			nowAvailChallenge_.RemoveAllElements();
		}

		public void UpdateNowChallenge() {
			// A kind_ of 0 means no challenge is running. With timeMax_ 100, the result form opens
			// on the 100th call, and resetting kind_ to 0 keeps it from opening again.
			if (nowChallenge_ != null && nowChallenge_.kind_ != 0) {
				nowChallenge_.time_++;
				if (nowChallenge_.time_ >= nowChallenge_.timeMax_) {
					Push(SubForm.MakeChallengeResultForm(nowChallenge_));
					if (SubForm.challengeResultSuccess_) {
						apdat_.AddChallengeClearCount();
					}
					nowChallenge_.kind_ = 0;
				}
			}
		}

		// チャレンジ開始: 卵・苗木は置く場所を選ぶ
		public static void StartChallenge(Challenge c) {
			// Copies into the existing nowChallenge_, so FirstInitChallenge must have created it
			// first. The time and options are then reset, and a new random seed is drawn.
			c.Copy(nowChallenge_);
			nowChallenge_.time_ = 0;
			nowChallenge_.opt1_ = 0;
			nowChallenge_.opt2_ = 0;
			nowChallenge_.randSeedVal_ = AppData.Random(int.MaxValue, true);
			challengeNew_[c.tagId_] = false;
			// Kinds 2 and 3 switch the player into choosing a place for a sapling or an egg. Every
			// cell starts out allowed.
			nowSetChallengeNaegi_ = c.kind_ == 2;
			nowSetChallengeEgg_ = c.kind_ == 3;
			for (int y = 0; y < 60; y++) {
				for (int x = 0; x < 60; x++) {
					challengeSetOKMap_[y][x] = true;
				}
			}
		}

		public static Human GetTargetHumanBaseData(int id) {
			// Linear search that returns the first match, or null if no entry has that id.
			for (int i = 0; i < allHumansBaseData_.Size(); i++) {
				if (allHumansBaseData_.ElementAt(i).id_ == id) {
					return allHumansBaseData_.ElementAt(i);
				}
			}
			return null;
		}

		public static int GetAllHumanLvSum() {
			int sum = 0;
			for (int i = 0; i < allHumans_.Size(); i++) {
				sum += allHumans_.ElementAt(i).lv_;
			}
			return sum;
		}

		public static int GetAllAnimalLvSum() {
			int sum = 0;
			for (int i = 0; i < allAnimal_.Size(); i++) {
				sum += allAnimal_.ElementAt(i).lv_;
			}
			return sum;
		}

		public static int GetAllHumanIncome() {
			return monthIncome_;
		}

		public const int FORMID_GAME = 2;

		public GameForm() : base(FORMID_GAME) {
		}

		// 水質: 水のあるマスの割合 (0..100)
		public static int CulcWaterQua() {
			// Counts only open cells and returns 100 minus the water percentage. For 30 water
			// cells out of 200, 3000 / 200 = 15, so the result is 85. With no open cells the
			// result is 0.
			int water = 0, all = 0;
			for (int y = 0; y < map_.Length; y++) {
				for (int x = 0; x < map_[y].Length; x++) {
					if (GetOpenMap(x, y)) {
						all++;
						if (map_[y][x] == int.MaxValue) {
							water++;
						}
					}
				}
			}
			return all == 0 ? 0 : 100 - water * 100 / all;
		}

		public static void MakeAnimal(int kind, int x, int y, bool summon, int productId) {
			// depthMap_ is indexed [x][y] here. The area id goes onto the animal just added, found
			// through LastElement.
			allAnimal_.AddElement(new Animal(kind, x, y, depthMap_[x][y], null));
			allAnimal_.LastElement().areaProductId_ = productId;
		}

		// 柵は制限範囲の外側を閉じる
		public static void AdjustFence() {
			// Only closes cells outside the restricted area. Nothing is opened here.
			for (int y = 0; y < CANT_PASS_WATER_AMOUNT; y++) {
				for (int x = 0; x < CANT_PASS_WATER_AMOUNT; x++) {
					if (!CheckInnerRestrictArea(x, y)) {
						openMap_[y][x] = false;
					}
				}
			}
			UpdateHutiMap();
		}

		// バンドの来園予約 {種類, 失敗するか, 0, 0} (セーブとロードは1件4つの int)
		public static void MakeComeBand(int kind, bool miss) {
			comeBandReserv_.AddElement(new int[] { kind, miss ? 1 : 0, 0, 0 });
		}

		public void CheckComeBand() {
			// Handles at most one reservation per call, oldest first, and only while the form is
			// active.
			if (comeBandReserv_.Size() > 0 && Active()) {
				int[] r = comeBandReserv_.ElementAt(0);
				comeBandReserv_.RemoveElementAt(0);
				SubForm.comeBandKind_ = r[0];
				MakeSingleBand(apdat_.GetHour());
			}
		}

		public void InitBackToMain() {
			menuMode_ = 0;
			buildSelect_ = -2;
			select_ = -1;
			SetSoftLabel(3, 15);
		}

		public void CountExistMapChip() {
			// Every chip on the map must have a kind below Chip.KIND_CHIP_ALL.
			for (int i = 0; i < existChipAmount_.Length; i++) {
				existChipAmount_[i] = 0;
			}
			for (int i = 0; i < allChips_.Size(); i++) {
				existChipAmount_[allChips_.ElementAt(i).kind_]++;
			}
		}

		// 道の案で道が変わるマスの数 (TouchAction が敷く数)。掘ﾎﾟｲﾝﾄが足りなければ足りない分を負で
		public void CulcSetRoadCost() {
			MakeAfterSetMap();
			int n = 0;
			for (int i = 0; i < 60; i++) {
				for (int j = 0; j < 60; j++) {
					if (afterSetMap_[i][j] != GetRoadMap(i, j)) {
						n++;
					}
				}
			}
			// With a dig power of 10, a change of 14 cells gives -4, while 10 cells gives 10.
			needSetRoadDig = n > GetDigPower() ? GetDigPower() - n : n;
		}

		public void UpdateSetRoadRect() {
			// CulcSetRoadCost builds afterSetMap_ itself. The map is built again below so the
			// target cells match even when the cost is skipped.
			if (setRoadEndFlag_) {
				CulcSetRoadCost();
			}
			// 道を敷くマス (今の案で道が変わる所) が TouchAction の対象
			MakeAfterSetMap();
			for (int i = 0; i < 60; i++) {
				for (int j = 0; j < 60; j++) {
					targetBlockRectTemp_[i][j] = afterSetMap_[i][j] != GetRoadMap(i, j);
				}
			}
		}

		public void UpdateParkUpEff() {
		}

		public void UpdateNowUpEff() {
		}

		public void DrawParkUpEff(Graphics g) {
		}

		public void DrawNowUpEff(Graphics g) {
		}

		// コメットストーン (滞在ボーナス) の合計
		private static int blockBonusStay_;

		public void CulcBlockBonusStaySum() {
			// Truncates the comfort sum, so it is up to date only after CulcConcPointList.
			blockBonusStay_ = (int)AllBlockComfort_;
		}

		public static int GetBlockBonusStay() {
			return blockBonusStay_;
		}

		// 地面の歩きやすさ (百分率)
		public static int GetBlockMoveSpeed(int x, int y) {
			// Road cells give 100. Other cells, and cells off the map, give 80.
			return CheckInnerMap(x, y) && roadMap_[y][x] > 0 ? 100 : 80;
		}

		public void CulcChipAffMap() {
			UpdateHutiMap();
		}

		// 条件が揃った (ExEventFlag_) 固定イベントを一度だけ終える。まだ実行していなければここで実行する
		public void DoEventAll() {
			for (int i = 0; i < eventData_.Size(); i++) {
				FixEvent e = eventData_.ElementAt(i);
				// Id 10003 checks ExEventFlag_[3]. Marking the event as ended before running it
				// means each event finishes once. An event with exeCount_ 0 runs every script line
				// once, in order.
				if (e.id_ >= 10000 && ExEventFlag_[e.id_ - 10000] && !IsEndEvent(e.id_)) {
					SetEndEvent(e.id_, true);
					if (e.exeCount_ == 0) {
						e.ExeEvent();
					}
				}
			}
		}

		public void DoEventElaTimeAll() {
		}

		// 終わった研究 (researchAvailable_ 2) の乗り物を使えるようにする
		public void CheckAddVehicleResearch() {
			for (int i = 0; i < Research.RESEARCH_ALL; i++) {
				int v = AppData.researchData_[i].vehicleId_;
				// Only research in state 2 with a vehicle id of 0 or more unlocks a vehicle.
				if (researchAvailable_[i] == 2 && v >= 0) discoverVehicleList_[v] = true;
			}
		}

		// 選ばれたコンクールがあれば始める (出場したので dontConcour_ を下ろす)
		public void CheckAndGotoConcour() {
			// A value of 0 or more in save slot 12 means a contest has been chosen.
			if (apdat_.save_.ints[12] >= 0) {
				dontConcour_ = false;
				Push(SubForm.MakeConcourForm());
			}
		}

		public void DrawBottomHumanInfo(Graphics g) {
		}

		public void DrawNaegiSetableCursor(Graphics g, int camX, int camY) {
		}

		public void DrawEggSetableCursor(Graphics g, int camX, int camY) {
		}

		public void DrawZSortHuti(Graphics g, int camX, int camY) {
		}

		// 道の案の費用と、_update が毎フレーム立てる置けない理由 (ひとつだけ立つ)
		public void DrawSetRoadNeedCoin(Graphics g, int x, int y, int need) {
			// Only the first matching reason is shown, in red. If none applies, the green prompt
			// is shown.
			if (noHaveCost_) SetReformString(digName_ + "が足りません", 0xff, 0, 0);
			else if (onAreaRoad_) SetReformString("エリア内のブロックは壊せません", 0xff, 0, 0);
			else if (mikaitakuRoad_) SetReformString("未開拓です", 0xff, 0, 0);
			else if (waterRoad_) SetReformString("水の上には設置できません", 0xff, 0, 0);
			else if (overBroadRoad_) SetReformString("道幅が広すぎます", 0xff, 0, 0);
			else SetReformString("ここに設置しますか？", 0, 0xff, 0);
			g.SetColor(255, 255, 255);
			g.DrawString(need.ToString(), x, y, 2);
		}

		// コンクール評価: 公園の区画に置いた施設の値の合計 (地面はどの公園も同じなので数えない)
		public static void CulcConcPointList() {
			// Clears the six sums, then adds every chip found in columns left of RESTRICT_AREA_X
			// and rows from RESTRICT_AREA_Y to 59. Empty cells are skipped.
			AllBlockBright_ = AllBlockNature_ = AllBlockClean_ = AllBlockComfort_ = AllBlockFun_ = AllBlockSport_ = 0f;
			for (int i = 0; i < RESTRICT_AREA_X; i++) {
				for (int j = RESTRICT_AREA_Y; j < 60; j++) {
					Chip c = SeekChipAtPos(i, j);
					if (c == null) continue;
					AllBlockBright_ += c.GetParamBright_();
					AllBlockNature_ += c.GetParamNature_();
					AllBlockClean_ += c.GetParamClean_();
					AllBlockComfort_ += c.GetParamComfort_();
					AllBlockFun_ += c.GetParamFun_();
					AllBlockSport_ += c.GetParamSport_();
				}
			}
		}

		public static int GetConcEvaVal_SCENE() { return (int)(AllBlockBright_ + AllBlockNature_); }
		public static int GetConcEvaVal_FUN() { return (int)(AllBlockFun_ + AllBlockSport_); }
		public static int GetConcEvaVal_HEAL() { return (int)(AllBlockClean_ + AllBlockComfort_); }
		/// <summary>
		/// The pair sum is scaled by the award's weight and truncated. A scene value of 120 with
		/// mag1_ 1.5 gives 180.
		/// </summary>
		public static int GetConcPointA(Award a) { return (int)(GetConcEvaVal_SCENE() * a.mag1_); }
		public static int GetConcPointB(Award a) { return (int)(GetConcEvaVal_FUN() * a.mag2_); }
		public static int GetConcPointC(Award a) { return (int)(GetConcEvaVal_HEAL() * a.mag3_); }
	}
}
