/*
 * Holds SubForm's constructors, type codes and the largely static state its windows share, plus
 * helpers the game screen calls directly. CulcSetAreaSum must run before
 * GetCulcSummonAnimalProbFromArea, because it fills the tSumArea_ totals that the probability
 * reads. AcquirReward sends each reward kind to GameForm or AppData. DrawMakeInfo and
 * DrawSortBuildMenu rebuild their controls on every draw and register each touch area with an id
 * whose high bits name the control and whose low bits carry the value.
 */
using java.util;
using bririlin.unity.ui;
using Assets.Scripts.data;
using data;
using game;
using surface;
using main;

namespace form
{
	// SubForm のうちコンストラクタ・定数・状態
	public partial class SubForm : MyFormBase
	{
		public const int FORMID_SUB = 8;

		public SubForm() : base(FORMID_SUB) {
		}

		public SubForm(int type) : this() {
			this.type_ = type;
		}

		/// <summary>
		/// Chains to SubForm(type) and then SubForm(), so every constructor ends at
		/// base(FORMID_SUB) and every SubForm has form id 8.
		/// </summary>
		public SubForm(int type, int x, int y) : this(type) {
			this.x_ = x;
			this.y_ = y;
		}

		// 種類 (名前付きの種類と番号が重ならないように)
		public static int TYPE_SUMMON_ANIMAL = 66;
		public static int TYPE_SUMMON_ANIMAL_DEF = 67;
		public static int TYPE_SUMMON_ANIMAL_SELECT = 68;
		public static int TYPE_SUMMON_ANIMAL_DEF_SELECT = 69;
		public static int TYPE_SUMMON_ANIMAL_MENU = 70;
		public static int TYPE_DISCOVER_ANIMAL = 71;
		public static int TYPE_CONCOUR = 72;
		/// <summary>
		/// This and the other non-static type codes are instance fields, so only code holding a
		/// SubForm can read them, not the static methods below.
		/// </summary>
		public int TYPE_RANKING_INVITATION = 73;
		public int TYPE_SAVE_MENU = 74;
		public static int TYPE_ITEM_LIST = 77;
		public static int TYPE_CHIP_UNLOCK = 78;
		public static int TYPE_AREA_UNLOCK = 79;
		public static int TYPE_INVEST_DIALOG = 81;
		public static int TYPE_INVITE = 85;
		public int TYPE_IDEA = 86;
		public int TYPE_RESEARCH = 14;
		public int TYPE_DEVELOP_MENU = 88;
		public int TYPE_ACT_MENU = 56;
		public int TYPE_SORT = 90;
		public static int TYPE_CUSTOMER_DATA_2 = 59;
		public int TYPE_JOBCHANGE_LIST = 58;

		public int CONTEST_END_FRAME = 120;
		public int NEWS_LINES = 5;
		public static int SHOW_LVUP_STATUS_FRAME = 40;
		public int VOTE_TARGET_X_3 = 182;
		public int WALL_RIGHT_X = 240;
		public int VIEW_X { get { return GameForm.VIEW_X; } }
		public int VIEW_Y { get { return GameForm.VIEW_Y; } }

		// メインメニューのサブメニュー (MENU_STR の項目)
		public string SUB_MENU_RESEARCH = MENU_STR[21];
		public string SUB_MENU_INVEST = MENU_STR[22];
		public string SUB_MENU_CONCOUR = MENU_STR[35];
		public string SUB_MENU_IMPROVE = MENU_STR[27];
		public string SUB_MENU_COMP = MENU_STR[3];
		/// <summary>
		/// The arrays reuse the same entries: subMenu1[1] is SUB_MENU_RESEARCH (MENU_STR[21]), and
		/// subMenu2[1..3] are SUB_MENU_CONCOUR, SUB_MENU_IMPROVE and SUB_MENU_COMP.
		/// </summary>
		public string[] subMenu1 = { MENU_STR[20], MENU_STR[21], MENU_STR[22] };
		public string[] subMenu2 = { MENU_STR[34], MENU_STR[35], MENU_STR[27], MENU_STR[3] };
		public string[] subMenu3 = { MENU_STR[23], MENU_STR[30], MENU_STR[32], MENU_STR[26], MENU_STR[33] };
		public string[] subMenu4 = { MENU_STR[7], MENU_STR[8], MENU_STR[29], MENU_STR[11] };

		// コンクール
		public static string RIVAL_SHOP_NAME_1 = string.Empty;
		public static string RIVAL_SHOP_NAME_2 = string.Empty;
		public static int audienceGet1_;
		public static int audienceGet2_;
		public static int audienceGetMy_;
		public static int boxPoint_1;
		public static int boxPoint_2;
		public static int boxPoint_3;
		public static int comPoint_A;
		public static int comPoint_B;
		public static int comPoint_C;
		public static int rival_1_com_a;
		public static int rival_1_com_b;
		public static int rival_1_com_c;
		public static int rival_2_com_a;
		public static int rival_2_com_b;
		public static int rival_2_com_c;
		public static int winnerIs_;
		public static int parkAgePopChild_;
		public static int parkAgePopYoung_;
		public static int parkAgePopMiddle_;
		public static int parkAgePopElder_;
		public static bool challengeResultSuccess_;
		public int[] nextContestPoint = new int[3];
		public int nowContestPoint_;
		public Vector<int> nowGetContestPrize_ = new Vector<int>();
		public Human commentHuman = new Human();

		// 共通の状態
		public static int[][] animalSummonDataAll_ = JTool.MakeArray<int[][]>(new int[] { Animal.KIND_ALL, 3 });
		public static int comeAnimalKind_;
		public static int comeBandKind_;
		public static string newsTop_;
		public static int pageAdjust_;
		public static int scrollValue_;
		public static bool showScrollAnounce_;
		public static int staticSelMenu_;
		public int type_;
		public int x_;
		public int y_;
		public int result_;
		public int value1_;
		public object object_;
		public int wait_;
		public long touchInvalidTime_;
		public int page_;
		public int pagesNum_;
		public string text_;
		public string talkArg_;
		public string[] textAry_;
		public int textIdx_;
		public TextLayout textLay_;
		public string[] selectButtons_;
		public int[][] menus_;
		public int menuHeight_;
		public int selMenu_;
		public SubForm submenuParent_;
		public int submenuIndex_;
		public GamePad pad_ = GamePad.GetInstance();
		/// <summary>
		/// Read from the form manager on every access, so it follows the shared loop count rather
		/// than keeping a copy per form.
		/// </summary>
		public int loopCounter_ { get { return formMan_.loopCounter_; } }
		public int loop_;
		public int frame2_;
		public int newEx;
		public bool enableListDrag_;
		public bool nowSlideDone_;
		public bool nowSlideReduce_;
		public int nowTabOrgY_;
		public int oldScrollValue_;
		public int showChange_;
		public int baseDetailScroll_;
		public int spotSelectMax_;
		public int changeSelect_;
		public float useWaitDragX_;
		public int boxOffY_;
		public int nowOffY_;
		public int[] eventAnim_ = new int[10];
		public bool eventHappy_;
		public int humanCharaIndex_;
		public int humanProductId_;
		public int animalCharaIndex_;
		public bool nowTalkAnimal_;
		public int comeCharaId_;
		public Area discoverArea_;
		public Animal discoverAnimal_;
		public bool[] nowGetChipList_;
		public bool[] tempDeleteNewResearch_ = new bool[Research.RESEARCH_ALL];
		public int nowUseAnimalMedal_;

		// 合成・作成
		public float[] tMake2 = new float[54];
		public int[] gouseiAllEvent_ = new int[10];
		public int[] expMoveValList_ = new int[40];
		public int drawMakeLvUp;
		public int drawMakeLvUp_x;
		public int drawMakeLvUp_y;
		public float makeGround_;
		public int shoot_x;
		public int shoot_y;
		public float mu_vx;
		public float mu_vy;
		public int pushInvalidTime_;
		public int waitKaisyuu_;
		public int showMakeFirstInfo_;
		public Block resizeBlock_;
		public Chip resizeChip_;
		public int[] tCost1_ = new int[4];
		public int[] tCost2_ = new int[4];
		public int[] tCost3_ = new int[4];
		public int[] tCost4_ = new int[4];

		// 報酬を受け取る (種類: 0 お金, 1 施設, 3 投資, 4 研究, 7 チャレンジ, 8 アイテム)
		public void AcquirReward(int kind, int val, bool popup, int amount) {
			// Only money multiplies val by amount, so val 100 with amount 3 adds 300. Chips and
			// items take amount as a count, invest, research and challenge ignore it, and any
			// other kind does nothing.
			switch (kind) {
				case 0: apdat_.AddMoney(val * amount); break;
				case 1: GameForm.AddHaveChip(val, amount); break;
				case 3: GameForm.SetInvestAvailable_(val); break;
				case 4: GameForm.SetResearchAvailable_(val); break;
				case 7: GameForm.AddNewChallenge(val); break;
				case 8: GameForm.AddHaveItem(val, amount); break;
			}
		}

		// エリアごとの動物の合計を数え直し、そのエリアのマスの 自然・運動・快適・娯楽 を合計する
		public static void CulcSetAreaSum(int areaProductId) {
			// The total is zeroed before summing allAreaAmountList_, because the static would
			// otherwise still hold the previous call's total.
			GameForm.areaAmountSum_ = 0;
			for (int i = 0; i < GameForm.allAreaAmountList_.Length; i++) {
				GameForm.areaAmountSum_ += GameForm.allAreaAmountList_[i];
			}
			GameForm.MakeVariousMapAll();
			// The four statics are reset first, so each call holds the totals of one area only;
			// the scan then covers tiles 0 to 59 on both axes.
			tSumArea_nature_ = tSumArea_sport_ = tSumArea_comfort_ = tSumArea_fun_ = 0;
			for (int x = 0; x < 60; x++) {
				for (int y = 0; y < 60; y++) {
					if (GameForm.GetAreaProductId(x, y) == areaProductId) {
						// Each tile's value is cast to int before it is added, so fractions are
						// dropped tile by tile, not from the total.
						tSumArea_nature_ += (int)GameForm.natureMap_[x][y];
						tSumArea_sport_ += (int)GameForm.sportMap_[x][y];
						tSumArea_comfort_ += (int)GameForm.comfortMap_[x][y];
						tSumArea_fun_ += (int)GameForm.funMap_[x][y];
					}
				}
			}
		}

		// 確率 (百分率) は、動物の求める 自然・運動・快適・娯楽 のうちエリアの合計が満たす割合 (求めが無ければ 100)
		public static int GetCulcSummonAnimalProbFromArea(Animal animal, int areaKind) {
			if (animal == null) {
				return 0;
			}
			int need = animal.paramNature_ + animal.paramSport_ + animal.paramComfort_ + animal.paramFun_;
			// Each need is capped, so a surplus in one stat cannot make up for another. Example:
			// needs of nature 10, comfort 5, fun 5 and sport 0 give need 20; totals of nature 30,
			// comfort 2 and fun 5 give met 10 + 2 + 5 = 17, and the result is 17 * 100 / 20 = 85,
			// with integer division truncating.
			int met = System.Math.Min(tSumArea_nature_, animal.paramNature_) + System.Math.Min(tSumArea_sport_, animal.paramSport_)
				+ System.Math.Min(tSumArea_comfort_, animal.paramComfort_) + System.Math.Min(tSumArea_fun_, animal.paramFun_);
			// An animal with no needs gets 100, which also keeps the division from dividing by
			// zero.
			return need <= 0 ? 100 : met * 100 / need;
		}

		// 道の種類 (10000 + 種類 で渡される)
		public static int GetRoadKind(int value) {
			// Example: 10003 gives 3; values below 10000 pass through unchanged.
			return value >= 10000 ? value - 10000 : value;
		}

		// 動きの少ない種類はフレームを飛ばしてよい
		public bool IsFrameSkipOKType() {
			// Every type except the contest and create windows allows skipping.
			return type_ != TYPE_CONCOUR && type_ != TYPE_CREATE;
		}

		// 並替えの選択肢 (0x190000|並び方: 0 種類、1 大きさ、2 レア度; GameForm.SortBuildList)
		public static void DrawSortBuildMenu(Graphics g, int gameHeight) {
			string[] names = { "種類順", "大きさ順", "レア度順" };
			for (int i = 0; i < names.Length; i++) {
				// Three rows 30 high fill the bottom 90 pixels; for i = 2 the row starts at
				// gameHeight - 30 and is registered with touch id 0x190002.
				int y = gameHeight - 90 + i * 30;
				g.SetColor(22, 22, i == GameForm.buildSortType_ ? 255 : 22);
				g.DrawString(names[i], 4, y + 8);
				GameView.AddTouch(g, 4, 0, y, 84, 30, 0x190000 | i);
			}
		}

		public void DrawBigHead(Graphics g, int who) {
			// who 0 picks Rival_1, 1 picks Rival_2 and any other value picks Clerk_1; a null or
			// non-existing human draws nothing.
			Human h = who == 0 ? Rival_1 : who == 1 ? Rival_2 : Clerk_1;
			if (h != null && h.exist_) {
				h.Draw(g, 120, 120);
			}
		}

		public void DrawFinalHead(Graphics g) {
			DrawBigHead(g, winnerIs_);
		}

		public void DrawFinalPoint(Graphics g) {
			g.SetColor(255, 255, 255);
			// The three ints are added first and only then joined with the empty string, so points
			// 3, 4 and 5 draw as 12, not 345.
			g.DrawString(comPoint_A + comPoint_B + comPoint_C + "", 120, 200, 2);
		}

		// 投票の上昇表示 {x, y, 種類, 数, フレーム}
		public void MakeVoteUpEff(int x, int y, int kind, int num, int frame) {
			voteUpEffAll_.AddElement(new float[] { x, y, kind, num, frame });
		}

		// 建築リスト: 上にタブ (0x150000|タブ、地形ブロックのタブ4は GameForm.DrawHaveBlock が持っている数を並べる)、下に 60x63 のマスを上下2段で左から (GetTouchListSelect と同じ並び、強化ウインドウ (enforce) では離した時の判定 y - typeMakeOffY_ - 48 の所、タブ4は持っているブロック、タブ6は持っているアイテム)。
		// 2回タップで選ぶ準備 (readyValue_) ができたマスは登録しないので、次のタップはカメラに届いて離した所で選ばれる。
		public static void DrawMakeInfo(Graphics g, int selMenu, int select, int scrollValue, bool touchInvalidTimeEnable, bool showDig, bool enforce) {
			// Sorting runs before the list is built below, so the cells take the order the sort
			// leaves.
			if (GameForm.sortBuildListFlag_) {
				SortInfoList();
				GameForm.SortBuildList();
			}
			int top = GameForm.height_ - GameForm.BUILD_BOTTOM_LIST_HEIGHT + GameForm.GetBottomRaise() - GameForm.SAVE_DATA_EX_16;
			if (enforce) top += 48 + typeMakeOffY_ - g.GetOriginY();
			int[] tabs = { 0, 1, 2, 3, 4, 5, 6 };
			for (int t = 0; t < tabs.Length; t++) {
				g.SetColor(22, 22, tabs[t] == GameForm.tabChipSelect_ ? 255 : 22);
				g.DrawString(tabs[t] == 4 ? "地形" : tabs[t] == 5 ? "壊す" : tabs[t] == 6 ? "ｴﾘｱ/道" : "施設" + tabs[t], t * 34 + 2, top - 16);
				// Each tab gets a 34 by 18 touch area just above the list, with id 0x150000 | tab,
				// for example 0x150005 for tab 5.
				GameView.AddTouch(g, 11, t * 34, top - 18, 34, 18, 0x150000 | tabs[t]);
			}
			Vector<int> vals = new Vector<int>();
			// Owned items and owned blocks are listed only in the enforce window; outside it, tab
			// 6 lists roads and then discovered areas.
			bool items = enforce && GameForm.tabChipSelect_ == 6, blocks = enforce && GameForm.tabChipSelect_ == 4;
			if (items) {
				for (int k = 0; k < Item.ITEM_ALL; k++) if (!Item.CheckIgnoreItem(k) && GameForm.haveItemAll_[k] > 0) vals.AddElement(k);
			} else if (blocks) {
				for (int k = 0; k < GameForm.haveBlockAll_.Length; k++) if (GameForm.haveBlockAll_[k] > 0) vals.AddElement(k);
			} else if (GameForm.tabChipSelect_ == 6) {
				// Roads are stored as 10000 + road index, so the third road is 10002; the name
				// lookup below and GetRoadKind undo this offset.
				for (int l = 0; l < GameForm.GetAvailRoadAmount(); l++) vals.AddElement(l + 10000);
				for (int m = 0; m < Area.AREA_ALL; m++) if (GameForm.GetDiscoverArea(m)) vals.AddElement(m);
			} else {
				for (int j = 0; j < GameForm.chipOrder.Length; j++) {
					int i = GameForm.chipOrder[j];
					if (nowInfoChipList_[i] && GameForm.GetDiscoverChip(i)) vals.AddElement(i);
				}
			}
			for (int c = 0; c < vals.Size(); c++) {
				int v = vals.ElementAt(c);
				// Cells fill two rows column by column: c = 5 goes to column 2, so x = 120 -
				// makeInfoScroll_ and y = top + 63.
				int x = 60 * (c / 2) - GameForm.makeInfoScroll_;
				int y = 63 * (c % 2) + top;
				// Cells with x below -60 or above 240 are neither drawn nor made touchable.
				if (x < -60 || x > 240) {
					continue;
				}
				// The tests run in order, so in the enforce window item and block names win over
				// the road and area cases, and outside those cases any value of 10000 or more is
				// read as a road.
				string name = items ? AppData.itemData_[v].name_ : blocks ? AppData.blockData_[v].name_ : v >= 10000 ? "道" + (v - 10000) : GameForm.tabChipSelect_ == 6 ? AppData.GetTargetArea(v).name_ : AppData.chipData_[v].name_;
				g.SetColor(22, 22, v == select ? 255 : 22);
				g.DrawString(name, x + 2, y + 2);
				// The enforce window compares against SubForm's own readyValue_, other callers
				// against GameForm's.
				if (v != (enforce ? readyValue_ : GameForm.readyValue_)) {
					GameView.AddTouch(g, 10, x, y, 60, 63, 0x140000 | v);
				}
			}
		}
	}
}
